/*
 * Scores a board like DamageEvaluator, but cuts each creature's damage term to a whole number and
 * adds a small positional term. Ranged creatures gain for each enemy in line of sight and for
 * pavement and lose on marsh; other creatures gain for being close to a fixed tile for their side.
 */
using UnityEngine;

public class MovementEvaluator : Evaluator {

    public MovementEvaluator(){
    }

	/*returns a value based on total damage and the positions of the creatures*/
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
                sideCount += creature.count - 1 + ((float)creature.health - creature.overflowDamage) / creature.health;
                sideDefence += creature.defence * creature.count;
            }
            else
            {
                sideCount2 += creature.count - 1 + ((float)creature.health - creature.overflowDamage) / creature.health;
                sideDefence2 += creature.defence * creature.count;
            }
        }
        // Both sides still hold creatures here, since evaluateWinLoss returned 0.
        sideDefence /= sideCount;
        sideDefence2 /= sideCount2;

        float score = 0;
        foreach (Creature creature in board.creatures)
        {
            if (creature.side)
            {
                score += (int)(creature.damage * creature.count * (1 + 0.05f * (creature.attack - sideDefence2)));
            }
            else
            {
                score -= (int)(creature.damage * creature.count * (1 + 0.05f * (creature.attack - sideDefence)));
            }
        }

        float score2 = 0;
        foreach (Creature creature in board.creatures)
        {
            float creatureScore = 0;
            if (creature.ranged)
            {
                foreach (Creature enemy in board.creatures){
                    // inLineOfSight only looks for rock between the two hexes, so range plays no
                    // part.
                    if (enemy.side != creature.side && board.inLineOfSight(enemy.x, enemy.y, creature.x, creature.y))
                    {
                        creatureScore += 1;
                    }
                }
                if (board.map.tiles[creature.y][creature.x] == Map.Tile.pavement)
                {
                    creatureScore++;
                }
                if (board.map.tiles[creature.y][creature.x] == Map.Tile.marsh)
                {
                    creatureScore--;
                }
            }else{
                // Player 1 aims at (5, 5) and player 2 at (9, 6), scoring 1 minus the hex distance
                // after axialOffset converts x to axial form. Example: axialOffset(5) = -3, so (3,
                // 5) and (5, 5) become 0 and 2, giving distance 2 and a score of -1.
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
        // Shrinks position to tie-breaker size, so a positional sum of 40 adds 0.04 to the
        // whole-number damage score.
        score2 /= 1000;
        score += score2;
        return score;
	}
}
