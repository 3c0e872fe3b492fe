using UnityEngine;
using UnityEngine.UI;

public class LockedLevels : MonoBehaviour
{
    public string levelname;
    void Awake()
    {
      
    }
    // Start is called before the first frame update
    void Start()
    {
        UnLockLevels();
    }
    void UnLockLevels()
    {
        // A missing key reads as 0, so a level stays locked until its key is exactly 1.
        if(PlayerPrefs.GetInt("Level"+levelname)==1)
        {
            GetComponent<Button>().interactable = true;
        }
        else
        {
            GetComponent<Button>().interactable = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        // The Delete key wipes all PlayerPrefs, including level progress and the ad counters.
        if (Input.GetKeyDown(KeyCode.Delete))
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
