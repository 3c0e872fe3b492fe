/*
 * Pickup that gives back one throw when a Ball-tagged collider enters its trigger. It raises
 * InGameUI.current_balls, lowers BallThrowScript.currentBalls, refreshes the counter text and
 * removes itself.
 */
using UnityEngine;

public class ExtraBall : MonoBehaviour
{
    private InGameUI myIngame;
    private BallThrowScript bts;
    void Start()
    {
        myIngame = FindObjectOfType<InGameUI>();
        bts = FindObjectOfType<BallThrowScript>();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// A solid collision with the ball also removes the pickup, but grants no throw.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D hit)
    {
        if(hit.collider.tag.Contains("Ball"))
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter2D(Collider2D incoming)
    {
        if(incoming.tag.Contains("Ball"))
        {
            myIngame.current_balls += 1;
            bts.currentBalls = bts.currentBalls - 1;
            myIngame.ballsText.text = myIngame.current_balls.ToString();
            Debug.Log(myIngame.current_balls);
            Destroy(gameObject);
        }
    }
}
