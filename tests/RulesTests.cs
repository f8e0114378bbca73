/*
 * Tests the board rules on one-row maps built without a scene: turn order, reach by terrain and
 * speed, damage and counters, line of sight, queue reordering and carried losses.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class RulesTests
{
    private static Creature unit(bool side, int initiative, int x, int speed = 1, bool flying = false, int count = 10)
    {
        // Every other stat is fixed for all units, and the name joins side and initiative, such as
        // True:3.
        return new Creature(10, 10, 50, speed, initiative, 10, false, flying, side, count, x, 0, side + ":" + initiative);
    }

    /* A board of one row */
    private static Board row(string map, params Creature[] creatures)
    {
        return new Board(map, creatures.ToList(), map.Length, 1);
    }

    [Fact]
    public void moveOrderFollowsInitiativeAndANewRoundStartsOnceAllHaveMoved()
    {
        List<Creature> creatures = new List<Creature> { unit(true, 1, 0), unit(true, 3, 1), unit(false, 3, 2), unit(false, 2, 3) };
        Board board = row("0000", creatures.ToArray());
        // Higher initiative moves first; at 3 the side true unit leads, and the lowest, 1, comes
        // last.
        Assert.Equal(new[] { creatures[1], creatures[2], creatures[3], creatures[0] }, board.moveOrder);

        // -2:-2 is the wait move, which sends the mover to the back.
        board.move(-2, -2);
        Assert.True(creatures[1].waited);
        Assert.Same(creatures[1], board.moveOrder.Last());
        board.move(2, 0);
        Assert.True(creatures[2].defended);
        board.move(3, 0);
        board.move(0, 0);
        // The other three chose their own tiles; only the waiter is left, and its move starts a
        // new round.
        Assert.Same(creatures[1], board.moveOrder.Single());
        board.move(1, 0);

        Assert.Equal(4, board.moveOrder.Count);
        // In the new round the false side's unit leads at initiative 3, and waited is cleared.
        Assert.Same(creatures[2], board.moveOrder[0]);
        Assert.False(creatures[1].waited);
    }

    [Theory]
    [InlineData("02230", false, 3, 4, "0,1,2,3")]
    [InlineData("02230", false, 2, 4, "0,1,2")]
    [InlineData("00000", false, 9, 2, "0,1")]
    [InlineData("01400", false, 9, 3, "0")]
    [InlineData("01400", true, 9, 3, "0,4")]
    public void terrainCostsAgainstSpeed(string map, bool flying, int speed, int friendX, string reached)
    {
        Board board = row(map, unit(true, 2, 0, speed, flying), unit(true, 1, friendX));
        // Keeps moves whose target is nullTuple and whose x is not negative; the own tile 0 is
        // always listed, the friend's tile never, and in 01400 only a flyer reaches 4.
        IEnumerable<int> tiles = board.getMoves().Where(m => m.y == Board.nullTuple && m.x.x >= 0).Select(m => m.x.x).OrderBy(x => x);
        Assert.Equal(reached, string.Join(",", tiles));
    }

    [Theory]
    [InlineData("00", false, false, 8, 0, 9, 3000)]
    [InlineData("03", false, false, 9, 4500, 9, 4000)]
    [InlineData("20", false, false, 8, 500, 9, 3000)]
    [InlineData("30", false, false, 8, 0, 9, 2600)]
    [InlineData("02", false, false, 8, 0, 9, 3400)]
    [InlineData("00", true, false, 9, 4500, 9, 4000)]
    [InlineData("00", false, true, 8, 500, 10, 0)]
    [InlineData("302", false, false, 8, 0, 9, 2600, 2)]
    public void damageFollowsAttackDefenceAndTheirModifiers(string map, bool defended, bool countered, int defenderCount, int defenderOverflow, int attackerCount, int attackerOverflow, int attackerStart = 0)
    {
        Creature attacker = unit(true, 2, attackerStart);
        Creature defender = unit(false, 1, 1);
        Board board = row(map, attacker, defender);
        defender.defended = defended;
        // A defender that has already countered does not strike back: that row leaves the attacker
        // at 10 with no overflow.
        defender.countered = countered;

        // The attacker strikes 1:0 from 0:0; the last row starts it on 2 yet matches the 30 row,
        // so the tile it strikes from counts.
        board.move(new Tuple<int, int>(0, 0), new Tuple<int, int>(1, 0));
        Assert.Equal(defenderCount, defender.count);
        Assert.Equal(defenderOverflow, defender.overflowDamage);
        Assert.Equal(attackerCount, attacker.count);
        Assert.Equal(attackerOverflow, attacker.overflowDamage);
        Assert.True(defender.countered);
    }

    [Fact]
    public void rocksBlockTheLineOfSight()
    {
        // The 4 at x = 1 blocks sight across it, but not between tiles beyond it.
        Board board = row("04000", unit(true, 1, 0));
        Assert.False(board.inLineOfSight(0, 0, 2, 0));
        Assert.False(board.inLineOfSight(0, 0, 3, 0));
        Assert.True(board.inLineOfSight(2, 0, 4, 0));
    }

    [Fact]
    public void queueChangesMoveANodeToItsNewCost()
    {
        PriorityQueue queue = new PriorityQueue(0, 0);
        queue.Add(new Tuple<int, int>(1, 0), 1);
        queue.Add(new Tuple<int, int>(2, 0), 2);
        queue.Add(new Tuple<int, int>(3, 0), 3);
        queue.Change(new Tuple<int, int>(2, 0), 0.5f);
        queue.Change(new Tuple<int, int>(3, 0), 2);
        // Costs end as 0:-1, 2:0.5, 1:1 and 3:2, so polling gives 0, 2, 1, 3; 0:0, given to the
        // constructor, is reordered too.
        queue.Change(new Tuple<int, int>(0, 0), -1);
        List<int> polled = new List<int>();
        while (!queue.isEmpty())
        {
            polled.Add(queue.poll().x);
        }
        Assert.Equal(new[] { 0, 2, 1, 3 }, polled);
    }

    [Fact]
    public void lossesCarryOverUntilTheCreatureIsRemoved()
    {
        Creature defender = unit(false, 1, 1, count: 2);
        Board board = row("030", unit(true, 3, 0), defender, unit(true, 2, 2, count: 1));

        // Losing one of two leaves 4500 carried as overflow, so the second, smaller strike removes
        // the defender from both lists.
        board.move(new Tuple<int, int>(0, 0), new Tuple<int, int>(1, 0));
        Assert.Equal(1, defender.count);
        Assert.Equal(4500, defender.overflowDamage);
        board.move(new Tuple<int, int>(2, 0), new Tuple<int, int>(1, 0));
        Assert.DoesNotContain(defender, board.creatures);
        Assert.DoesNotContain(defender, board.moveOrder);
    }
}
