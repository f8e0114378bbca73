/*
 * Base for players; move yields the two coordinate pairs that Board.move takes.
 */
using System;

public abstract class Player
{
	public abstract Tuple<Tuple<int, int>, Tuple<int, int>> move();
}
