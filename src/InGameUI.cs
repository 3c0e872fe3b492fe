/*
 * Level HUD and menu controller. Start resets time and panels, and Update keeps the throw counter
 * text in step with current_balls. Pausing freezes time and clears BallThrowScript.coll, and
 * Resume restores it 0.2 s later. Next shows an ad on every second use and Restart on every third,
 * using counters kept in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class InGameUI : MonoBehaviour
{
    public GameObject levelCompleted;
    public GameObject pauseMenu;
    /// <summary>
    /// Replaced in Start by the object holding BallThrowScript, so LF and BallThrowMethod can hide
    /// and show it.
    /// </summary>
    public GameObject ballThrow;

    public GameObject LevelFailed;
    public int ballCount=3;

    public bool levelComp;
    public Text ballsText;
    public int current_balls;
    void Start()
    {

        // Reset because a scene may be loaded from the pause menu while time is frozen at 0.
        Time.timeScale = 1;
        levelCompleted.SetActive(false);
        LevelFailed.SetActive(false);
        pauseMenu.SetActive(false);
        ballThrow = FindObjectOfType<BallThrowScript>().gameObject;
        levelComp = false;
        // current_balls counts remaining throws down from ballCount.
        current_balls = ballCount;
        ballsText.text = current_balls.ToString();
    }

    private void Update()
    {
        ballsText.text = current_balls.ToString();

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("LevelMenu");
        }
    }
    public void Next()
    {
        // The counter persists across scene loads: 1, then 2 shows the ad and resets it to 0.
        PlayerPrefs.SetInt("Next",PlayerPrefs.GetInt("Next")+1);
        if (PlayerPrefs.GetInt("Next") >= 2)
        {
            Advertisement.Show();
            PlayerPrefs.SetInt("Next", 0);

        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
    }
    public void FailRestart()
    {
        // Reloads without touching the Restart ad counter.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Home()
    {
        SceneManager.LoadScene("LevelMenu");
    }
    public void Restart()
    {
        PlayerPrefs.SetInt("Restart", PlayerPrefs.GetInt("Restart") + 1);
        if (PlayerPrefs.GetInt("Restart") >= 3)
        {
            Advertisement.Show();
            PlayerPrefs.SetInt("Restart",0);
        }
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void Pause()
    {
        Time.timeScale = 0;
        pauseMenu.SetActive(true);
        FindObjectOfType<BallThrowScript>().coll = false;
    }
    public void Resume()
    {
        Time.timeScale = 1;
        pauseMenu.SetActive(false);
        // Time is back to 1 here, so this scaled-time delay actually elapses.
        Invoke("BallThrowMethod",0.2f);
    }
    void BallThrowMethod()
    {
        ballThrow.SetActive(true);
        FindObjectOfType<BallThrowScript>().coll = true;
    }
    public void LF()
    { 
        ballThrow.SetActive(false);
        LevelFailed.SetActive(true);
    }
    public void LevelMenu()
    {
        SceneManager.LoadScene("LevelMenu");
    }
}
