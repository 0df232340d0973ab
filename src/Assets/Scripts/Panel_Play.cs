/*
 * Menu panel that finds its Button_Play and Button_Exit children and forwards their clicks to
 * GameManager, which loads GameScene or LoadScene.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Play : MonoBehaviour {

    private Button button_Play;
    private Button button_Exit;

    // Use this for initialization
    void Start () {
        button_Play = transform.Find ("Button_Play").GetComponent<Button>();
        button_Play.onClick.AddListener(OnButton_Play);

        button_Exit = transform.Find ("Button_Exit").GetComponent<Button>();
        button_Exit.onClick.AddListener(OnButton_Exit);
    }
	
    private void OnButton_Play()
    {
        GameManager.Instance.OnPlay();
    }

    private void OnButton_Exit()
    {
        GameManager.Instance.OnExit();
    }
	
}
