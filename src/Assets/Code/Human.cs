/*
 * A player whose move returns Board.nullTuple for both coordinate pairs.
 */
using System;
using UnityEngine;

public class Human : Player
{
	public override Tuple<Tuple<int, int>, Tuple<int, int>> move()
	{
		return new Tuple<Tuple<int, int>, Tuple<int, int>>(Board.nullTuple, Board.nullTuple);
	}
}
