// Stands in for Unity's scenes and player loop: loads the Menu and Main scenes, runs the frames,
// turns typed commands into button presses and tile clicks, and prints the board as text.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Runs the game without an engine: each pass of the loop builds any requested scene, runs Update
/// frames while they keep changing the scene, then reads one typed command.
/// </summary>
public static class Program
{
    /// <summary>
    /// Creature prefab names as Scenes builds them; their first letters differ, so one letter on
    /// the board tells the kind.
    /// </summary>
    private static readonly string[] creatures = { "pikeman", "swordsman", "horseman", "flying", "ranged" };

    public static void Main()
    {
        ButtonManager menu = null;
        GameLogic game = null;
        SceneManager.LoadScene("Menu");
        while (true)
        {
            if (SceneManager.sceneToLoad == "Main")
            {
                game = Scenes.main();
                game.gameObject.SendMessage("Start");
                Console.WriteLine("Game: 'X Y' clicks a tile, 'wait' the wait button.");
                print(game);
            }
            else if (SceneManager.sceneToLoad == "Menu")
            {
                Console.WriteLine("Menu: '1 NAME' or '2 NAME' picks a player (inimene, monte carlo, ahne monte carlo, alfa), 'start' starts.");
                game = null;
                menu = Scenes.menu();
            }
            SceneManager.sceneToLoad = null;

            // Update runs again and again while each frame adds, removes or reorders objects; the
            // first frame that leaves them unchanged falls through to reading input.
            if (game != null && frame(game, () => game.gameObject.SendMessage("Update"))) continue;

            string line = Console.ReadLine();
            if (line == null) return;
            line = line.Trim();
            // Splits at the first space only: '1 ahne monte carlo' gives '1' and 'ahne monte
            // carlo', and '3 4' gives '3' and '4', joined below as '3:4', the name of the tile at
            // x 3, y 4.
            string[] words = line.Split(' ', 2);
            if (game != null)
            {
                // 'wait' targets the instantiated copy, whose name ends in '(Clone)'; an unknown
                // name gives null and the command is dropped.
                GameObject button = GameObject.Find(line == "wait" ? "waitButton(Clone)" : string.Join(":", words));
                if (button != null) frame(game, () => button.SendMessage("OnMouseDown"));
            }
            else if (line == "start")
            {
                menu.game();
            }
            else if (words.Length == 2 && (words[0] == "1" || words[0] == "2"))
            {
                if (words[0] == "1") menu.setp1(words[1]);
                else menu.setp2(words[1]);
                Console.WriteLine((words[0] == "1" ? menu.texta : menu.textb).GetComponent<Text>().text);
            }
        }
    }

    /* Runs one step of the engine; prints the board and returns true when it changed the scene's objects */
    private static bool frame(GameLogic game, Action step)
    {
        GameObject[] before = Object.FindObjectsOfType<GameObject>();
        step();
        // Compares the two arrays object by object in scene order, so a move of an existing object
        // alone does not count as a change.
        if (before.SequenceEqual(Object.FindObjectsOfType<GameObject>())) return false;
        print(game);
        return true;
    }

    /* One line a row, even rows half a tile to the right; a creature, else a red or black shade, else the map digit */
    private static void print(GameLogic game)
    {
        Board board = game.board;
        string[,] cells = new string[board.map.width, board.map.height];
        int[,] layers = new int[board.map.width, board.map.height];
        Dictionary<Vector3, Tuple<int, int>> tiles = new Dictionary<Vector3, Tuple<int, int>>();
        for (int y = 0; y < board.map.height; y++)
        {
            for (int x = 0; x < board.map.width; x++)
            {
                cells[x, y] = ((char)board.getTile(x, y)).ToString();
                // Every cell needs a tile object named 'x:y', or Find gives null; the tile's
                // position is the key that places other objects on the grid.
                tiles[GameObject.Find(x + ":" + y).transform.position] = new Tuple<int, int>(x, y);
            }
        }
        foreach (GameObject obj in Object.FindObjectsOfType<GameObject>())
        {
            Tuple<int, int> cell;
            if (!tiles.TryGetValue(obj.transform.position, out cell)) continue;
            string kind = obj.name.Replace("(Clone)", "");
            string shown = null;
            int layer = 0;
            if (creatures.Contains(kind))
            {
                shown = kind.Substring(0, 1);
                // Uppercase when the first child marker, player 1's as Scenes builds it, is shown.
                if (obj.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled) shown = shown.ToUpper();
                layer = 3;
            }
            else if (kind == "redShade")
            {
                shown = "!";
                layer = 2;
            }
            else if (kind == "blackShade")
            {
                shown = "*";
                layer = 1;
            }
            // Creatures (3) beat the red shade (2), which beats the black shade (1), which beats
            // the map digit (0); because the test is strict, the first object found wins a tie.
            if (layer > layers[cell.x, cell.y])
            {
                cells[cell.x, cell.y] = shown;
                layers[cell.x, cell.y] = layer;
            }
        }
        for (int y = 0; y < board.map.height; y++)
        {
            // Even rows start with a space, half of the one-space gap between cells: a 2 by 2 map
            // prints ' a b' then 'c d'.
            string row = y % 2 == 0 ? " " : "";
            for (int x = 0; x < board.map.width; x++)
            {
                row += (x > 0 ? " " : "") + cells[x, y];
            }
            Console.WriteLine(row);
        }
        Console.WriteLine();
    }
}
