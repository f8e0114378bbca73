/*
 * Scores a board from player 1's view by health left, as SimpleEvaluator does but in float, plus
 * the positional term of MovementEvaluator scaled by 1/1000; GameLogic gives this scorer to every
 * AI player.
 */
using UnityEngine;

public class SimpleMoveEvaluator : Evaluator {

    public SimpleMoveEvaluator(){
    }

	/*returns a value based on total amount of health left and the positions of the creatures*/
	public override float evaluate(Board board){
        int win = evaluateWinLoss(board);
        if(win == 1){
            return int.MaxValue;
        }else if(win == -1){
            return int.MinValue;
        }

        float score = 0;
        foreach (Creature creature in board.creatures){
            if (creature.side){
                // count * health - overflowDamage is the hit points a stack has left; player 2's
                // stacks are subtracted.
                score += creature.count * creature.health - creature.overflowDamage;
            }else{
                score -= creature.count * creature.health - creature.overflowDamage;
            }
        }

        float score2 = 0;
        foreach (Creature creature in board.creatures){
            float creatureScore = 0;
            if (creature.ranged){
                foreach (Creature enemy in board.creatures){
                    if (enemy.side != creature.side && board.inLineOfSight(enemy.x, enemy.y, creature.x, creature.y)){
                        creatureScore += 1;
                    }
                }
                if (board.map.tiles[creature.y][creature.x] == Map.Tile.pavement){
                    creatureScore++;
                }
                if (board.map.tiles[creature.y][creature.x] == Map.Tile.marsh){
                    creatureScore--;
                }
            }else{
                // Non-ranged creatures, flying ones included, score 1 minus their hex distance to
                // (5, 5) for player 1 or (9, 6) for player 2, so a creature on its target scores
                // 1.
                int targetX = 9;
                int targetY = 6;
                if (creature.side){
                    targetX = 5;
                    targetY = 5;
                }
                int distance = Map.distance(creature.x + Map.axialOffset(creature.y), creature.y, targetX + Map.axialOffset(targetY), targetY);
                creatureScore += 1;
                creatureScore -= distance;
            }
            if (creature.side){
                score2 += creatureScore;
            }else{
                score2 -= creatureScore;
            }
        }
        // A positional sum of 40 adds only 0.04, against health totals where one full pikeman
        // stack alone is 108000.
        score2 /= 1000;
        score += score2;

        return score;
	}
}
