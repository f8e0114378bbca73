// Stands in for Unity's Menu and Main scenes: builds them from blank placeholder prefabs, as the editor's scenes hold them.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /* The Menu scene: a ButtonManager with its two labels */
    public static ButtonManager menu()
    {
        clear();
        ButtonManager manager = new GameObject("ButtonManager").AddComponent<ButtonManager>();
        manager.texta = new GameObject("texta");
        manager.texta.AddComponent<Text>();
        manager.textb = new GameObject("textb");
        manager.textb.AddComponent<Text>();
        return manager;
    }

    /* The Main scene: a camera, a screen and a GameLogic with its prefabs, not yet started */
    public static GameLogic main()
    {
        clear();
        new GameObject("Main Camera").AddComponent<Camera>().orthographicSize = 5;
        Screen.SetResolution(1600, 900, false);
        GameLogic game = new GameObject("GameLogic").AddComponent<GameLogic>();
        game.grass = tile("grass");
        game.water = tile("water");
        game.rock = tile("rock");
        game.pavement = tile("pavement");
        game.marsh = tile("marsh");
        game.waitButton = tile("waitButton");
        game.ranged = creature("ranged");
        game.flying = creature("flying");
        game.pikeman = creature("pikeman");
        game.swordsman = creature("swordsman");
        game.horseman = creature("horseman");
        game.redShade = new GameObject("redShade");
        game.blackShade = new GameObject("blackShade");
        return game;
    }

    private static void clear()
    {
        foreach (GameObject obj in Object.FindObjectsOfType<GameObject>())
        {
            Object.Destroy(obj);
        }
    }

    private static GameObject tile(string name)
    {
        GameObject prefab = new GameObject(name);
        prefab.AddComponent<SpriteRenderer>().bounds.size = new Vector3(1, 1, 0);
        prefab.AddComponent<TileButton>();
        return prefab;
    }

    /* A creature with its two side markers, player 1's first, both hidden */
    private static GameObject creature(string name)
    {
        GameObject prefab = new GameObject(name);
        for (int side = 1; side <= 2; side++)
        {
            GameObject marker = new GameObject("side " + side);
            marker.AddComponent<SpriteRenderer>().enabled = false;
            marker.transform.SetParent(prefab.transform);
        }
        return prefab;
    }
}
