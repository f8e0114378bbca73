using System;
using System.Linq;
using UnityEngine;

public class RandomAI : Player
{
	private GameLogic gc;

	public RandomAI(GameLogic gc)
	{
		this.gc = gc;
	}

	public override Tuple<Tuple<int, int>, Tuple<int, int>> move()
	{
		return this.gc.moves[UnityEngine.Random.Range(0, this.gc.moves.Count)];
	}
}
