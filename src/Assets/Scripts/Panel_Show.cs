/*
 * Score label holder; the Text is found in Awake, so it is already set when GameManager.Start
 * calls SetScore(0).
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Show : MonoBehaviour {

    private Text text_Score;

	// Use this for initialization
	void Awake () {
        text_Score = transform.Find ("Text_Score").GetComponent<Text>();
	}

    public void SetScore(int n)
    {
        text_Score.text = n.ToString ();
    }
    
}
