/*
 * Scores a board by health left, player 1's minus player 2's, with int.MaxValue or int.MinValue
 * for decided games.
 */
using UnityEngine;

public class SimpleEvaluator : Evaluator {

    public SimpleEvaluator(){
    }

	/*returns a value based on total amount of health left*/
	public override float evaluate(Board board){
        int win = evaluateWinLoss(board);
        if (win == 1)
        {
            return int.MaxValue;
        }
        else if (win == -1)
        {
            return int.MinValue;
        }

        int score = 0;
        foreach (Creature creature in board.creatures){
            if (creature.side){
                // Health already carries the x100 from Creature, so 10 units of 10800 with
                // overflow 500 give 107500.
                score += creature.count *creature.health - creature.overflowDamage;
            }else{
                score -= creature.count * creature.health - creature.overflowDamage;
            }
        }
        return score;
	}
}
