/*
 * Checks on the started Main scene that every listed neighbour is one step away once rows are
 * shifted by axialOffset, and that rock blocks sight.
 */
using Xunit;

public class MapTests
{
    [Fact]
    public void neighboursAreOneApartAndRockBlocksTheLineOfSight()
    {
        GameLogic game = Scenes.main();
        game.gameObject.SendMessage("Start");
        Board board = game.board;
        for (int y = 0; y < board.map.height; y++)
        {
            for (int x = 0; x < board.map.width; x++)
            {
                foreach (Tuple<int, int> n in board.map.neighbours(x, y))
                {
                    // distance takes shifted x values, so each x is offset by its own row.
                    Assert.Equal(1, Map.distance(x + Map.axialOffset(y), y, n.x + Map.axialOffset(n.y), n.y));
                }
            }
        }
        Assert.True(board.inLineOfSight(0, 0, 1, 3));
        Assert.False(board.inLineOfSight(3, 0, 4, 3));
    }
}
