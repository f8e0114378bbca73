using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void startBuildsTheBoardAndShowsTheFirstMoves()
    {
        GameLogic game = Scenes.main();
        game.gameObject.SendMessage("Start");

        Assert.Equal(15, game.board.map.width);
        Assert.Equal(12, game.board.map.height);
        Assert.Equal(10, game.board.creatures.Count);
        Assert.Equal(180, Object.FindObjectsOfType<GameObject>().Count(o => o.name.Contains(":") && o.GetComponent<TileButton>() != null));
        Assert.Equal(Map.Tile.rock, game.board.getTile(2, 1));
        Assert.NotNull(GameObject.Find("14:11"));
        Creature first = game.board.moveOrder[0];
        Assert.Equal("flying", first.name);
        Assert.True(first.side);
        Assert.Equal(game.board.getMoves(), game.moves);
        Assert.Contains(new Tuple<Tuple<int, int>, Tuple<int, int>>(new Tuple<int, int>(1, 1), Board.nullTuple), game.moves);
    }
}
