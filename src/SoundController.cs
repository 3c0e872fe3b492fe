/*
 * Holds the game's sound effects and background music in one persistent instance, reached through
 * the static _sound that other scripts use to play clips.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{
    public AudioSource bG;
    public AudioSource stretch;
    public AudioSource goal;
    public AudioSource bounce;
    public AudioSource flipper;
    public AudioSource release;
    public AudioSource water;
    public AudioSource beep;
    public AudioSource breaking;
    public static SoundController _sound;
    void Awake()
    {
        // A later copy, for example from reloading the first scene, destroys itself at once so
        // _sound keeps the original.
        if (_sound)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            // Keeps this object, and so the music, alive across scene loads.
            DontDestroyOnLoad(this.gameObject);
            _sound = this;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    public void MusicOff()
    {
        bG.Stop();
    }
    public void MusicOn()
    {
        bG.Play();
    }
}
