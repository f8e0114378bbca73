/*
 * Picks a move by depth-limited minimax with alpha-beta pruning, searching only copies of the game
 * board. move copies the board and starts in maximizer or minimizer, depending on whose turn
 * moveOrder[0] says it is. Each level copies the board for every candidate, applies the candidate,
 * and recurses into the side that moves next. Leaves are scored with the evaluator.
 */
using System;
using System.Linq;
using UnityEngine;

public class AlfaBeta : Player
{
	public int depth;

	public GameLogic gl;

	private Evaluator evaluator;

	public AlfaBeta(GameLogic gl, int depth, Evaluator evaluator)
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
	/// Returns the lowest score found and the move that reaches it, or int.MaxValue and a null move
	/// when there are no legal moves.
	/// </summary>
	private Tuple<float, Tuple<Tuple<int, int>, Tuple<int, int>>> minimizer(int depth, Board board, float alpha, float beta)
	{
		float bestScore = int.MaxValue;
		Tuple<Tuple<int, int>, Tuple<int, int>> bestMove = null;
		foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in board.getMoves())
		{
			float score = 0f;
			Board next = board.copy();
			next.move(candidate.x, candidate.y);
			// A leaf is scored after the candidate is applied, so depth 0 still looks one ply
			// ahead and depth d looks d+1 plies.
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
			// Once beta falls to alpha or below, the maximizing parent would never pick this
			// branch, so the remaining candidates are skipped.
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
		Tuple<Tuple<int, int>, Tuple<int, int>> bestMove = null;
		foreach (Tuple<Tuple<int, int>, Tuple<int, int>> candidate in board.getMoves())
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
			alpha = Mathf.Max(alpha, bestScore);
			if (beta <= alpha)
			{
				break;
			}
		}
		return new Tuple<float, Tuple<Tuple<int, int>, Tuple<int, int>>>(bestScore, bestMove);
	}
}
