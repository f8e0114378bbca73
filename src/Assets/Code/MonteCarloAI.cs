/*
 * Chooses a move by random playouts from every move in gl.moves. Each move gets one playout of up
 * to 10 moves. Then 100 more playouts go to whichever move currently has the highest win ratio,
 * with ties going to the first one enumerated. The move with the best final ratio is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MonteCarloAI : Player
{
	private GameLogic gl;

	private Evaluator evaluator;

	public MonteCarloAI(GameLogic gl, Evaluator evaluator)
	{
		this.gl = gl;
		this.evaluator = evaluator;
	}

	public override Tuple<Tuple<int, int>, Tuple<int, int>> move()
	{
		Dictionary<Tuple<Tuple<int, int>, Tuple<int, int>>, Tuple<int, int>> stats = new Dictionary<Tuple<Tuple<int, int>, Tuple<int, int>>, Tuple<int, int>>();
		foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in this.gl.moves)
		{
			Board board = this.gl.board.copy();
			board.move(candidate.x, candidate.y);
			this.randomGame(board);
			int wins = 0;
			// Counts a win when the final evaluation is positive for the maximizing side, or not
			// positive for the other side.
			if ((this.evaluator.evaluate(board) > 0f) == this.gl.board.moveOrder[0].side)
			{
				wins = 1;
			}
			stats.Add(candidate, new Tuple<int, int>(wins, 1));
		}
		for (int i = 0; i < 100; i++)
		{
			Board board = this.gl.board.copy();
			Tuple<Tuple<int, int>, Tuple<int, int>> chosen = null;
			float bestRatio = -1f;
			foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in stats.Keys)
			{
				Tuple<int, int> record = stats[candidate];
				// Every record has y of at least 1, so the ratio is defined; for example, 3 wins
				// in 4 playouts gives 0.75, which beats 1 in 2.
				float ratio = (float)record.x / record.y;
				if (ratio > bestRatio)
				{
					chosen = candidate;
					bestRatio = ratio;
				}
			}
			board.move(chosen.x, chosen.y);
			board = this.randomGame(board);
			if ((this.evaluator.evaluate(board) > 0f) == this.gl.board.moveOrder[0].side)
			{
				stats[chosen].x++;
			}
			stats[chosen].y++;
		}
		Tuple<Tuple<int, int>, Tuple<int, int>> result = null;
		float resultRatio = -1f;
		foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in stats.Keys)
		{
			Tuple<int, int> record = stats[candidate];
			float ratio = (float)record.x / record.y;
			if (ratio > resultRatio)
			{
				result = candidate;
				resultRatio = ratio;
			}
		}
		return result;
	}

	/// <summary>
	/// Mutates and returns the given board, playing up to 10 random moves and stopping once a
	/// result is decided.
	/// </summary>
	private Board randomGame(Board board)
	{
		for (int i = 0; i < 10; i++)
		{
			List<Tuple<Tuple<int, int>, Tuple<int, int>>> moves = board.getMoves();
			Tuple<Tuple<int, int>, Tuple<int, int>> picked = moves[UnityEngine.Random.Range(0, moves.Count)];
			board.move(picked.x, picked.y);
			if (Evaluator.evaluateWinLoss(board) != 0)
			{
				break;
			}
		}
		return board;
	}
}
