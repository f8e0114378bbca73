/*
 * Scores a board from player 1's view by expected damage: int.MaxValue or int.MinValue for decided
 * games, otherwise each side's damage against the other side's average defence, with player 2's
 * total subtracted.
 */
using UnityEngine;

public class DamageEvaluator : Evaluator {

    public DamageEvaluator(){
    }

	/*returns a value based on total damage.*/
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

        float sideDefence = 0;
        float sideDefence2 = 0;
        float sideCount = 0;
        float sideCount2 = 0;
        foreach (Creature creature in board.creatures)
        {
            if (creature.side)
            {
                // Counts units with the last one as the fraction of health it has left, so 10
                // units count 10 with no overflow and 9.5 when half a unit's health is lost.
                sideCount += creature.count - 1 + ((float)creature.health - creature.overflowDamage) / creature.health;
                sideDefence += creature.defence * creature.count;
            }
            else
            {
                sideCount2 += creature.count - 1 + ((float)creature.health - creature.overflowDamage) / creature.health;
                sideDefence2 += creature.defence * creature.count;
            }
        }
        sideDefence /= sideCount;
        sideDefence2 /= sideCount2;

        float score = 0;
        foreach (Creature creature in board.creatures){
            if (creature.side){
                // Uses the 5% per point rule of Creature.getDamage scaled to 1: attack 14 against
                // average defence 16 gives 0.9.
                score += creature.damage * creature.count * (1 + 0.05f *(creature.attack - sideDefence2));
            }else{
                score -= creature.damage * creature.count * (1 + 0.05f * (creature.attack - sideDefence));
            }
        }
        return score;
	}
}
