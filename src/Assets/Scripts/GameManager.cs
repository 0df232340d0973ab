/*
 * Scene-wide singleton that tracks the score on the score panel, pauses play and shows the play
 * menu on game over, and loads scenes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    public static GameManager Instance;

    public Panel_Play panel_Play;
    public Panel_Show panel_Show;
    private int score;

    private void Awake()
    {
        // Instance is assigned in Awake, before any Start, so other scripts can use it from Start
        // onward.
        Instance = this;
    }

    // Use this for initialization
    void Start () {

        // Resets timeScale because OnGameOver sets it to 0 and the global value survives a scene
        // load.
        Time.timeScale = 1;

        // 隐藏菜单
        if (panel_Play.gameObject.activeInHierarchy)
            panel_Play.gameObject.SetActive(false);

        panel_Show.SetScore(0);
	}

    public void OnPlay()
    {
        SceneManager.LoadScene("GameScene");
    }

    public void OnGameOver()
    {
        Time.timeScale = 0;
        panel_Play.gameObject.SetActive(true);
    }


    public void OnExit()
    {
        SceneManager.LoadScene("LoadScene");
    }

    public void OnAddScore()
    {
        score++;
        panel_Show.SetScore(score);
    }
}
