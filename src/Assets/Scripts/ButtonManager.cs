using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    public static string p1 = "inimene";
    public static string p2 = "inimene";
    public GameObject texta;
    public GameObject textb;

    public void setp1(string a){
        p1 = a;
        texta.GetComponent<Text>().text = "mängija 1: " + a;
    }

	public void setp2(string a){
		p2 = a;
        textb.GetComponent<Text>().text = "mängija 2: " + a;
    }

    public void game()
    {
        SceneManager.LoadScene("Main");
    }
}
