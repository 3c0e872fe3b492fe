/*
 * Switch the ball must touch to open a door. On contact it retags itself Nill and fades to 20%
 * opacity, and Goal opens once no Doorswitch-tagged object remains. Each left click while a ball
 * exists calls NewStart, which re-arms it.
 */
using UnityEngine;

public class DoorSwitch : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (GameObject.FindGameObjectWithTag("Ball") != null)
            {
                NewStart();
                if (FindObjectOfType<Ball>().golfReady)
                {
                    Debug.Log("GolfReady");
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.CompareTag("Ball"))
        {
            // Dropping the Doorswitch tag is what Goal's per-frame search detects.
            gameObject.tag = "Nill";
            SoundController._sound.beep.Play();
            GetComponent<SpriteRenderer>().color = new Vector4(1,1,1,0.2f);
        }
    }
    public void NewStart()
    {
        gameObject.tag = "Doorswitch";
        GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
    }
}
