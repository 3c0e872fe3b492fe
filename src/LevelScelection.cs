/*
 * Level menu controller. LoadLevel loads a scene by name, Escape returns to MainMenu, and
 * InfiniteModeButton stores InfiniteMode under LevelLoad before hiding this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelScelection : MonoBehaviour
{
    public void InfiniteModeButton()
    {
        PlayerPrefs.SetString("LevelLoad", "InfiniteMode");
        gameObject.SetActive(false);
    }
    public void LoadLevel(string level)
    {

        SceneManager.LoadScene(level);
    
    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("MainMenu");
        }
    }
}
