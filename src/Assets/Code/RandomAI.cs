/*
 * Returns a uniformly random entry from gl.moves; Random.Range excludes its upper bound.
 */
using System;
using System.Linq;
using UnityEngine;

public class RandomAI : Player
{
	private GameLogic gl;

	public RandomAI(GameLogic gl)
	{
		this.gl = gl;
	}

	public override Tuple<Tuple<int, int>, Tuple<int, int>> move()
	{
		return this.gl.moves[UnityEngine.Random.Range(0, this.gl.moves.Count)];
	}
}
