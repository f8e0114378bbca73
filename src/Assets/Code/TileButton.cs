/*
 * Forwards a mouse click on this tile to gl.setInput with the coordinates stored by setup, which
 * must run first.
 */
using UnityEngine;

public class TileButton : MonoBehaviour
{
	private GameLogic gl;

	private int x;

	private int y;

	public TileButton()
	{
	}

	public void setup(GameLogic gl, int x, int y)
	{
		this.gl = gl;
		this.x = x;
		this.y = y;
	}

	public void OnMouseDown()
	{
		this.gl.setInput(this.x, this.y);
	}
}
