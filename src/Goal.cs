/*
 * Hole that ends the level. While any Doorswitch-tagged object exists, the door is shown and the
 * circle trigger is off. When a ball stays inside, the level is marked complete, further throws
 * are blocked through BallThrowScript.coll, and a timed sequence runs. The sequence enlarges obj,
 * snaps the ball into the hole and shows the completion screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Goal : MonoBehaviour
{
    public GameObject obj;

    public GameObject door;

    public bool doorSwitch;

    public bool goal;
    void Start()
    {
        // Closes the door on the first frame; Update then re-evaluates it every frame.
        if(doorSwitch)
        {
            door.SetActive(true);
            GetComponent<CircleCollider2D>().enabled = false;
            goal  = false;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (GameObject.FindGameObjectsWithTag("Doorswitch").Length == 0)
        {
            GetComponent<CircleCollider2D>().enabled = true;
            door.SetActive(false);
        }
        else
        {
            door.SetActive(true);
            GetComponent<CircleCollider2D>().enabled = false;
        }
    }

    void OnTriggerEnter2D(Collider2D hit)
    {
        // Applies to any entering body; a velocity of 10 units/s drops to 0.5.
        hit.attachedRigidbody.velocity = hit.attachedRigidbody.velocity*0.05f;
        SoundController._sound.goal.Play();
    }
    void OnTriggerStay2D(Collider2D hit)
    {
        if(hit.tag.Contains("Ball"))
        {
            obj.SetActive(true);
            goal = true;
            FindObjectOfType<InGameUI>().levelComp = true;
            // OnTriggerStay2D runs each physics step while the ball stays, so these calls are
            // queued again each step, and every run sets the same state.
            Invoke("ColScaling", 0.1f);
            Invoke("ShowLevelCompleted", 0.5f);
            FindObjectOfType<BallThrowScript>().coll = false;
        }
    }
    void ShowLevelCompleted()
    {
        FindObjectOfType<InGameUI>().levelCompleted.SetActive(true);
        // Stores 1 under the current scene's name as its completion mark.
        PlayerPrefs.SetInt(SceneManager.GetActiveScene().name, 1);
    }
    void ColScaling()
    {
        obj.transform.localScale = new Vector3(2,2 ,2);
        Invoke("BallPos", 0.3f);
    }
    void BallPos()
    {
        FindObjectOfType<Ball>().gameObject.transform.position = gameObject.transform.position;
    }
    
}
