/*
 * Plays the game through the engine classes: each test builds a scene with Scenes, sends Start,
 * Update and OnMouseDown by hand, and checks the board, the move list and the scene's objects.
 * ButtonManager's player names and SceneManager.sceneToLoad are static and shared by all tests, so
 * start resets them before every game.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /* Loads the Main scene with the menu's player names and lets the engine call Start */
    private static GameLogic start(string p1, string p2)
    {
        // Start builds both players from these static names, as the player-type theory checks.
        ButtonManager.p1 = p1;
        ButtonManager.p2 = p2;
        // Cleared so a later check sees only this game's scene request, such as Menu after the
        // last kill.
        SceneManager.sceneToLoad = null;
        GameLogic game = Scenes.main();
        // Scenes.main leaves GameLogic unstarted, so Start is sent once here.
        game.gameObject.SendMessage("Start");
        return game;
    }

    /* A game between two humans, waiting for the first click */
    private static GameLogic humanGame()
    {
        GameLogic game = start("inimene", "inimene");
        // After this first Update the shades must match the mover's destinations.
        frame(game);
        return game;
    }

    /* Puts player 2's horseman on x:y and asks for the mover's moves again */
    private static Creature horsemanAt(GameLogic game, int x, int y)
    {
        // !c.side picks player 2, as the opening flyer stands on side true.
        Creature horseman = game.board.creatures.First(c => c.name == "horseman" && !c.side);
        horseman.move(x, y);
        // Moving by hand leaves game.moves as it was, so it is rebuilt for the changed board.
        game.moves = game.board.getMoves();
        return horseman;
    }

    private static void frame(GameLogic game)
    {
        game.gameObject.SendMessage("Update");
    }

    /* Clicks a tile (or the wait button) as Unity's mouse does, then runs two frames: the move and the next player's turn */
    private static void click(GameLogic game, string name)
    {
        // Tiles are found by their x:y names; the wait button keeps the (Clone) suffix that
        // Instantiate adds.
        GameObject.Find(name).SendMessage("OnMouseDown");
        frame(game);
        frame(game);
    }

    /* The tiles under the black shades, as "x:y" */
    private static string[] shaded()
    {
        // Shades are matched to tiles at the same position, and tiles are told apart by the colon
        // in their names.
        GameObject[] all = Object.FindObjectsOfType<GameObject>();
        return all.Where(o => o.name == "blackShade(Clone)")
            .Select(s => all.FirstOrDefault(t => t.name.Contains(":") && t.transform.position.Equals(s.transform.position)))
            .Where(t => t != null).Select(t => t.name).OrderBy(n => n).ToArray();
    }

    private static string[] destinations(GameLogic game)
    {
        // Negative destinations, such as waiting, are dropped and Distinct folds moves sharing a
        // tile; both lists sort as strings, so 10:2 precedes 2:1 in each.
        return game.moves.Where(m => m.x.x >= 0).Select(m => m.x.x + ":" + m.x.y).Distinct().OrderBy(n => n).ToArray();
    }

    [Fact]
    public void menuButtonsSetThePlayersAndStartTheGame()
    {
        ButtonManager menu = Scenes.menu();
        SceneManager.sceneToLoad = null;
        menu.setp1("monte carlo");
        menu.setp2("ahne monte carlo");
        Assert.Equal("monte carlo", ButtonManager.p1);
        Assert.Equal("ahne monte carlo", ButtonManager.p2);
        Assert.Equal("mängija 1: monte carlo", menu.texta.GetComponent<Text>().text);
        Assert.Equal("mängija 2: ahne monte carlo", menu.textb.GetComponent<Text>().text);
        // game only sets sceneToLoad to Main.
        menu.game();
        Assert.Equal("Main", SceneManager.sceneToLoad);
    }

    [Theory]
    [InlineData("inimene", typeof(Human))]
    [InlineData("monte carlo", typeof(MonteCarloAI))]
    [InlineData("ahne monte carlo", typeof(GreedyMonteCarlo))]
    [InlineData("alfa", typeof(AlfaBeta))]
    public void startMakesThePlayersTheBoardAndTheFirstMoves(string name, Type player)
    {
        GameLogic game = start(name, name);

        foreach (string field in new[] { "p1", "p2" })
        {
            // p1 and p2 are private GameLogic fields, read by reflection.
            Assert.IsType(player, typeof(GameLogic).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(game));
        }
        Assert.Equal(15, game.board.map.width);
        Assert.Equal(12, game.board.map.height);
        Assert.Equal(10, game.board.creatures.Count);
        // 15 × 12 = 180: one tile button per cell.
        Assert.Equal(180, Object.FindObjectsOfType<GameObject>().Count(o => o.name.Contains(":") && o.GetComponent<TileButton>() != null));
        Assert.Equal(Map.Tile.rock, game.board.getTile(2, 1));
        Creature first = game.board.moveOrder[0];
        Assert.Equal("flying", first.name);
        Assert.True(first.side);
        Assert.Equal(game.board.getMoves(), game.moves);
    }

    [Fact]
    public void humanMovesDefendsWaitsAndIllegalClicksAreIgnored()
    {
        GameLogic game = humanGame();
        Board board = game.board;
        Creature flyer = board.moveOrder[0];
        Assert.Equal(destinations(game), shaded());

        // 2:1 is rock, so the click is ignored: the flyer stays at 1:1 and keeps the turn.
        click(game, "2:1");
        Assert.Same(flyer, board.moveOrder[0]);
        Assert.Equal(1, flyer.x);
        Assert.Equal(1, flyer.y);

        click(game, "5:4");
        Assert.Equal(5, flyer.x);
        Assert.Equal(4, flyer.y);
        Creature defender = board.moveOrder[0];
        Assert.NotSame(flyer, defender);
        Assert.Equal(board.getMoves(), game.moves);
        Assert.Equal(destinations(game), shaded());

        // Clicking the mover's own tile defends and ends its turn.
        click(game, defender.x + ":" + defender.y);
        Assert.True(defender.defended);
        Assert.NotSame(defender, board.moveOrder[0]);

        Creature waiter = board.moveOrder[0];
        // Waiting sends the mover to the back of the order.
        click(game, "waitButton(Clone)");
        Assert.True(waiter.waited);
        Assert.Same(waiter, board.moveOrder.Last());
        Assert.NotSame(waiter, board.moveOrder[0]);
    }

    [Fact]
    public void attackOnAnEnemyReachableFromOneTileStrikesAtOnceAndIsCountered()
    {
        GameLogic game = humanGame();
        Board board = game.board;
        Creature flyer = board.moveOrder[0];
        // Own units fill tiles beside 0:0, leaving one tile to strike from, so one click attacks.
        board.creatures.First(c => c.name == "swordman" && c.side).move(1, 0);
        board.creatures.First(c => c.name == "pikeman" && c.side).move(0, 1);
        Creature horseman = horsemanAt(game, 0, 0);

        click(game, "0:0");
        // Each stack loses one of ten: the horseman to the attack, the flyer to the counter.
        Assert.Equal(9, horseman.count);
        Assert.True(horseman.countered);
        Assert.Equal(9, flyer.count);
        Assert.Equal(1, flyer.x);
        Assert.NotSame(flyer, board.moveOrder[0]);
    }

    [Fact]
    public void attackOnAnEnemyReachableFromSeveralTilesStrikesFromThePickedOne()
    {
        GameLogic game = humanGame();
        Board board = game.board;
        Creature flyer = board.moveOrder[0];
        Creature horseman = horsemanAt(game, 2, 0);

        // With no frame run, this first click only offers the tiles to strike from, shaded at
        // once.
        GameObject.Find("2:0").SendMessage("OnMouseDown");
        Assert.Equal(new[] { "1:0", "3:0" }, shaded());
        // 5:5 is not offered, so nothing is attacked.
        click(game, "5:5");
        Assert.Equal(10, horseman.count);
        click(game, "3:0");
        Assert.Equal(3, flyer.x);
        Assert.Equal(0, flyer.y);
        Assert.Equal(9, horseman.count);
    }

    [Fact]
    public void rangedCreatureShootsAnEnemyInLineOfSightWithoutCounter()
    {
        GameLogic game = humanGame();
        Board board = game.board;
        // Eight waits send every earlier mover to the back, bringing the ranged creature to the
        // front.
        for (int i = 0; i < 8; i++)
        {
            click(game, "waitButton(Clone)");
        }
        Creature archer = board.moveOrder[0];
        Assert.Equal("ranged", archer.name);
        Creature horseman = horsemanAt(game, 9, 2);

        // The shot costs the horseman one; the archer takes no counter and stays at 1:8.
        click(game, "9:2");
        Assert.Equal(9, horseman.count);
        Assert.Equal(10, archer.count);
        Assert.Equal(0, archer.overflowDamage);
        Assert.Equal(1, archer.x);
        Assert.Equal(8, archer.y);
    }

    [Fact]
    public void computerPlayersPickLegalMovesAndPlayOnFrameAfterFrame()
    {
        GameLogic game = start("inimene", "inimene");
        Evaluator evaluator = new SimpleMoveEvaluator();
        Player[] players = { new AlfaBeta(game, 1, evaluator), new MiniMaxAI(game, 1, evaluator), new MonteCarloAI(game, evaluator), new GreedyMonteCarlo(game, evaluator), new RandomAI(game) };
        frame(game);
        for (int turn = 0; turn < 2; turn++)
        {
            foreach (Player player in players)
            {
                // Each player is only asked for a move, which must be one the board offers.
                Assert.Contains(player.move(), game.moves);
            }
            // The mover then defends, so the second pass asks about a new turn.
            click(game, game.board.moveOrder[0].x + ":" + game.board.moveOrder[0].y);
        }

        ButtonManager menu = Scenes.menu();
        menu.setp1("monte carlo");
        menu.setp2("alfa");
        game = start(ButtonManager.p1, ButtonManager.p2);
        for (int i = 0; i < 6; i++)
        {
            GameObject[] before = Object.FindObjectsOfType<GameObject>();
            frame(game);
            // With two computer players, each Update must change the scene's objects without any
            // click.
            Assert.False(before.SequenceEqual(Object.FindObjectsOfType<GameObject>()));
        }
    }

    [Fact]
    public void evaluatorsFavourTheSideAheadAndKnowWonAndLostBoards()
    {
        Board even = start("inimene", "inimene").board;
        // Derived boards: player 2 cut to five per stack, player 1 cut to five, player 2 gone,
        // player 1 gone.
        Board ahead = even.copy();
        Board behind = even.copy();
        Board won = even.copy();
        Board lost = even.copy();
        foreach (Creature creature in ahead.creatures.Where(c => !c.side)) creature.count = 5;
        foreach (Creature creature in behind.creatures.Where(c => c.side)) creature.count = 5;
        won.creatures.RemoveAll(c => !c.side);
        lost.creatures.RemoveAll(c => c.side);

        foreach (Evaluator evaluator in new Evaluator[] { new SimpleEvaluator(), new SimpleMoveEvaluator(), new DamageEvaluator(), new MovementEvaluator() })
        {
            // Scores are from side true's view, with int.MaxValue and int.MinValue for won and
            // lost boards.
            Assert.True(evaluator.evaluate(ahead) > 0, evaluator.GetType().Name);
            Assert.True(evaluator.evaluate(behind) < 0, evaluator.GetType().Name);
            Assert.Equal((float)int.MaxValue, evaluator.evaluate(won));
            Assert.Equal((float)int.MinValue, evaluator.evaluate(lost));
        }
        // The base Evaluator scores only the outcome: 1, -1, or 0 while both sides stand.
        Evaluator winLoss = new Evaluator();
        Assert.Equal(0, winLoss.evaluate(ahead));
        Assert.Equal(1, winLoss.evaluate(won));
        Assert.Equal(-1, winLoss.evaluate(lost));
    }

    [Fact]
    public void killingTheLastEnemyReturnsToTheMenu()
    {
        GameLogic game = humanGame();
        Board board = game.board;
        // Only the horseman is left on player 2's side, in both lists.
        board.creatures.RemoveAll(c => !c.side && c.name != "horseman");
        board.moveOrder.RemoveAll(c => !c.side && c.name != "horseman");
        Creature horseman = horsemanAt(game, 2, 0);
        horseman.count = 1;

        GameObject.Find("2:0").SendMessage("OnMouseDown");
        frame(game);
        // Picking the target alone does not end the game.
        Assert.Null(SceneManager.sceneToLoad);
        click(game, "1:0");
        Assert.DoesNotContain(horseman, board.creatures);
        // Killing the last enemy asks for the Menu scene.
        Assert.Equal("Menu", SceneManager.sceneToLoad);
    }
}
