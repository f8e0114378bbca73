/*
 * Picks a move by depth-limited minimax with alpha-beta pruning, narrowing the search at every
 * level. Each node first scores all legal moves one ply deep with the evaluator and sorts them. It
 * then searches only the ten most promising moves for the side at that node. Children recurse into
 * maximizer or minimizer, depending on whose turn moveOrder[0] says it is after the move. All
 * searching works on board copies.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MiniMaxAI : Player
{
	public int depth;

	public GameLogic gl;

	private Evaluator evaluator;

	public MiniMaxAI(GameLogic gl, int depth, Evaluator evaluator)
	{
		this.depth = depth;
		this.gl = gl;
		this.evaluator = evaluator;
	}

	public override Tuple<Tuple<int, int>, Tuple<int, int>> move()
	{
		Board board = this.gl.board.copy();
		if (this.gl.board.moveOrder[0].side)
		{
			return this.maximizer(this.depth, board, int.MinValue, int.MaxValue).y;
		}
		else
		{
			return this.minimizer(this.depth, board, int.MinValue, int.MaxValue).y;
		}
	}

	/// <summary>
	/// Returns the lowest score found and its move, or int.MaxValue and a null move when there are
	/// no legal moves.
	/// </summary>
	private Tuple<float, Tuple<Tuple<int, int>, Tuple<int, int>>> minimizer(int depth, Board board, float alpha, float beta)
	{
		float bestScore = int.MaxValue;
		List<Tuple<Tuple<int, int>, Tuple<int, int>>> ranked = new List<Tuple<Tuple<int, int>, Tuple<int, int>>>();
		Dictionary<Tuple<Tuple<int, int>, Tuple<int, int>>, float> scores = new Dictionary<Tuple<Tuple<int, int>, Tuple<int, int>>, float>();
		foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in board.getMoves())
		{
			Board trial = board.copy();
			trial.move(candidate.x, candidate.y);
			scores.Add(candidate, this.evaluator.evaluate(trial));
			bool inserted = false;
			// Builds ranked in descending evaluation order, placing a new move before any entry
			// with an equal score.
			for (int i = 0; i < ranked.Count; i++)
			{
				if (scores[candidate] >= scores[ranked[i]])
				{
					ranked.Insert(i, candidate);
					inserted = true;
					break;
				}
			}
			if (!inserted)
			{
				ranked.Add(candidate);
			}
		}
		// The minimizing side keeps the last ten entries, which hold the lowest scores; with 25
		// moves that is GetRange(15, 10).
		if (ranked.Count > 10)
		{
			ranked = ranked.GetRange(ranked.Count - 10, 10);
		}
		Tuple<Tuple<int, int>, Tuple<int, int>> bestMove = null;
		foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in ranked)
		{
			float score = 0f;
			Board next = board.copy();
			next.move(candidate.x, candidate.y);
			// Depth 0 scores the board after applying the candidate, so depth d spans d+1 plies.
			if (depth == 0)
			{
				score = this.evaluator.evaluate(next);
			}
			else if (next.moveOrder[0].side)
			{
				score = this.maximizer(depth - 1, next, alpha, beta).x;
			}
			else
			{
				score = this.minimizer(depth - 1, next, alpha, beta).x;
			}
			if (score < bestScore)
			{
				bestScore = score;
				bestMove = candidate;
			}
			// When beta is at or below alpha, the maximizing parent already has something better,
			// so the remaining candidates are skipped.
			beta = Mathf.Min(beta, bestScore);
			if (beta <= alpha)
			{
				break;
			}
		}
		return new Tuple<float, Tuple<Tuple<int, int>, Tuple<int, int>>>(bestScore, bestMove);
	}

	private Tuple<float, Tuple<Tuple<int, int>, Tuple<int, int>>> maximizer(int depth, Board board, float alpha, float beta)
	{
		float bestScore = int.MinValue;
		List<Tuple<Tuple<int, int>, Tuple<int, int>>> ranked = new List<Tuple<Tuple<int, int>, Tuple<int, int>>>();
		Dictionary<Tuple<Tuple<int, int>, Tuple<int, int>>, float> scores = new Dictionary<Tuple<Tuple<int, int>, Tuple<int, int>>, float>();
		foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in board.getMoves())
		{
			Board trial = board.copy();
			trial.move(candidate.x, candidate.y);
			scores.Add(candidate, this.evaluator.evaluate(trial));
			bool inserted = false;
			for (int i = 0; i < ranked.Count; i++)
			{
				if (scores[candidate] >= scores[ranked[i]])
				{
					ranked.Insert(i, candidate);
					inserted = true;
					break;
				}
			}
			if (!inserted)
			{
				ranked.Add(candidate);
			}
		}
		// The maximizing side keeps the first ten entries, which hold the highest scores.
		if (ranked.Count > 10)
		{
			ranked = ranked.GetRange(0, 10);
		}
		Tuple<Tuple<int, int>, Tuple<int, int>> bestMove = null;
		foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in ranked)
		{
			float score = 0f;
			Board next = board.copy();
			next.move(candidate.x, candidate.y);
			if (depth == 0)
			{
				score = this.evaluator.evaluate(next);
			}
			else if (next.moveOrder[0].side)
			{
				score = this.maximizer(depth - 1, next, alpha, beta).x;
			}
			else
			{
				score = this.minimizer(depth - 1, next, alpha, beta).x;
			}
			if (score > bestScore)
			{
				bestScore = score;
				bestMove = candidate;
			}
			// The raised alpha is passed to later child calls so they can prune against it.
			alpha = Mathf.Max(alpha, bestScore);
			if (beta <= alpha)
			{
				break;
			}
		}
		return new Tuple<float, Tuple<Tuple<int, int>, Tuple<int, int>>>(bestScore, bestMove);
	}
}
