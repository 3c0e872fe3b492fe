using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.UI;
/// <summary>
/// Has no behaviour; InGameUI shows the panel through its own LevelFailed field.
/// </summary>
public class LevelFailed : MonoBehaviour
{
    void OnEnable()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
