/*
 * Keeps each player's chosen kind in static fields, which outlive loading the "Main" scene in
 * game() and are read by GameLogic.Start, and shows each choice in a label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    public static string p1 = "inimene";
    public static string p2 = "inimene";
    public GameObject texta;
    public GameObject textb;

    public void setp1(string player){
        p1 = player;
        texta.GetComponent<Text>().text = "mängija 1: " + player;
    }

	public void setp2(string player){
		p2 = player;
        textb.GetComponent<Text>().text = "mängija 2: " + player;
    }

    public void game()
    {
        SceneManager.LoadScene("Main");
    }
}
