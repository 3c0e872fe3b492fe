using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Main menu. The first Play after load shows the banner and a later one loads LevelMenu. The first
/// Escape shows the banner and a later one quits after half a second. Those counters sit in
/// PlayerPrefs and are reset to 0 here in Start. The music toggles swap icons, store Sound as 1 for
/// off or 0 for on, and drive the shared background track.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public GameObject banner;
    public GameObject m_Off;
    public GameObject m_On;
    void Start()
    {
        PlayerPrefs.SetInt("banner", 0);
        PlayerPrefs.SetInt("Exit", 0);
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // At 0 the banner opens and the counter becomes 1, so the next Escape quits.
            if (PlayerPrefs.GetInt("Exit") <= 0)
            {
                banner.SetActive(true);
                PlayerPrefs.SetInt("Exit", PlayerPrefs.GetInt("Exit") + 1);
            }
            else
            {
                Invoke("Quit",0.5f);
            }
           
            
        }
    }
    public void Play()
    {
        if(PlayerPrefs.GetInt("banner") <= 0)
        {
            banner.SetActive(true);
            PlayerPrefs.SetInt("banner", PlayerPrefs.GetInt("banner")+1);
        }
        else
        {
            SceneManager.LoadScene("LevelMenu");
            
        }
    }
    public void KnockDown()
    {
        // Opens an external store page.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.examplestudio.samplegame");
    }
    public void Close()
    {
        banner.SetActive(false);
    }
    public void MusicOff()
    {
        m_Off.SetActive(true);
        m_On.SetActive(false);
        PlayerPrefs.SetInt("Sound",1);
        SoundController._sound.MusicOff();
    }
    public void MusicOn()
    {
        m_Off.SetActive(false);
        m_On.SetActive(true);
        PlayerPrefs.SetInt("Sound",0);
        SoundController._sound.MusicOn();
    }
    /// <summary>
    /// Application.Quit has no effect inside the editor.
    /// </summary>
    void Quit() 
    {
        Application.Quit();
    }
}
