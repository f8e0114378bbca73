/*
 * Scores boards by outcome: evaluate and the static evaluateWinLoss return 1 when every creature
 * left is player 1's, -1 when all are player 2's, and 0 otherwise; subclasses override evaluate
 * and use evaluateWinLoss for decided games.
 */
using UnityEngine;

public class Evaluator {

    public Evaluator()
    {
    }

    /*returns a value of a certain board*/
    public virtual float evaluate(Board board){
        bool side = board.creatures[0].side;
        for (int i = 1; i < board.creatures.Count; i++)
        {
            if (board.creatures[i].side != side)
            {
                return 0;
            }
        }
        if (side)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    public static int evaluateWinLoss(Board board)
    {
        // Needs at least one creature, because creatures[0] is read first.
        bool side = board.creatures[0].side;
        for (int i = 1; i < board.creatures.Count; i++)
        {
            if (board.creatures[i].side != side)
            {
                return 0;
            }
        }
        if (side)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }
}
