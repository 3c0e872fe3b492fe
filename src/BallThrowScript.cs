/*
 * Turns a mouse press and release on this object's box collider into a ball throw. A press spawns
 * or respawns a ball from the prefab at startPosi. A release pushes the ball away from the cursor
 * with a force that grows with the release point's distance from startPosi. The remaining-throw
 * tally is shared with InGameUI (current_balls, ballCount) and tracked here in currentBalls, and
 * ExtraBall changes both. A press with no throws left raises levelFail, which Update turns into a
 * delayed LevelFailed call.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BallThrowScript : MonoBehaviour
{
    public GameObject ballPrefab;

    private Vector3 mMouseDownPos;
    private Vector3 mMouseUpPos;
    private Vector3 mMouseDragPos;
    public float speed = 1f;

    private GameObject ballObj;

    private float distance;
    private float finalSpeed;
    public Vector3 startPosi = new Vector3(0, -2.5f, 0);

    /// <summary>
    /// While false, Update disables this object's BoxCollider2D, so the mouse callbacks stop
    /// firing; Goal and InGameUI.Pause clear it.
    /// </summary>
    public bool coll;
    private InGameUI myIngame;

    /// <summary>
    /// Throws used so far, compared against InGameUI.ballCount; ExtraBall lowers it to give a throw
    /// back.
    /// </summary>
    public int currentBalls;
    public bool levelFail;

    public float dragtime = 1.5f;

    void Start()
    {
        myIngame = FindObjectOfType<InGameUI>();
        coll = true;
        levelFail = false;
        ballObj = Instantiate(ballPrefab, startPosi, Quaternion.identity);
        // freshBall allows one release per spawned ball to use up a throw; it is set true whenever a
        // fresh ball is created.
        freshBall = true;
    }

    void Update()
    {
        // levelFail is cleared right after scheduling so LevelFailed is queued once per failed
        // press rather than every frame.
        if (!myIngame.levelComp && levelFail)
        {
            Invoke("LevelFailed", 0.5f);
            levelFail = false;
        }
        if (coll == false)
        {
            GetComponent<BoxCollider2D>().enabled = false;
        }
        else
        {
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }
    private void OnMouseDown()
    {
        mMouseDownPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // With ballCount 3, a press after three charged throws takes the else branch and raises
        // levelFail.
        if (currentBalls < myIngame.ballCount)
        {
            if (GameObject.FindGameObjectWithTag("Ball") != null)
            {
                // An existing ball is replaced only once Ball reports golfReady; otherwise the
                // current ball is kept.
                if (FindObjectOfType<Ball>().golfReady)
                {
                    if (GameObject.FindGameObjectWithTag("Ball") != null)
                    {
                        Destroy(GameObject.FindGameObjectWithTag("Ball"));
                    }
                    FindObjectOfType<Goal>().obj.SetActive(false);
                    if (currentBalls < myIngame.ballCount)
                    {
                        freshBall = true;
                        ballObj = Instantiate(ballPrefab, startPosi, Quaternion.identity);
                    }
                }

            }
            else
            {
                // With no ball in the scene, a throw is charged at press time, and freshBall is
                // left as it was.
                if (currentBalls < myIngame.ballCount)
                {
                    ballObj = Instantiate(ballPrefab, startPosi, Quaternion.identity);
                }
                if (myIngame.current_balls > 0)
                {
                    myIngame.current_balls = myIngame.current_balls - 1;
                    currentBalls = currentBalls + 1;
                }
            }
            mMouseDownPos = ballObj.transform.position;

            mMouseDownPos = Input.mousePosition;

            mMouseDownPos.z = 0f;
        }
        else
        {
            Debug.Log("LevelFail");
            levelFail = true;
        }
    }
    bool freshBall;
    private void OnMouseUp()
    {
        mMouseUpPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        mMouseUpPos.z = 0f;

        // Distance is measured from startPosi, not from the press point; releasing at (0,-5) with
        // startPosi (0,-2.5) gives 2.5.
        distance = Vector2.Distance(startPosi, mMouseUpPos);

        Vector3 targetPos = Input.mousePosition;
        targetPos = Camera.main.ScreenToWorldPoint(targetPos);
        if (ballObj != null)
        {
            // The vector runs from the cursor to the ball, so pulling below the ball launches it
            // upward, slingshot style.
            direction =
                     -new Vector2(targetPos.x - ballObj.transform.position.x,
                                               targetPos.y - ballObj.transform.position.y);
            direction.Normalize();
        }


        finalSpeed = distance * speed;

        // Releases within 0.2 units of startPosi count as a tap: no force and no throw charged.
        if (distance > 0.2)
        {
            // freshBall limits charging to one throw per spawned ball, however often it is
            // released.
            if (freshBall == true)
            {
                if (myIngame.current_balls > 0)
                {
                    myIngame.current_balls = myIngame.current_balls - 1;
                    currentBalls = currentBalls + 1;
                    SoundController._sound.release.Play();
                    freshBall = false;
                }
            }

            // With speed 1 almost every pull lands on the 200 floor; with speed 300 a 2.5-unit
            // pull gives 750, which stays unclamped.
            if (finalSpeed < 200)
            {
                finalSpeed = 200;
            }
            else if (finalSpeed > 1400)
            {
                finalSpeed = 1400;
            }
        }
        else
        {
            finalSpeed = 0;
        }


        // The +1 lets the release that spent the last throw still apply its force, since the
        // charge above already raised currentBalls to ballCount.
        if (currentBalls < myIngame.ballCount + 1)
        {
            if (GameObject.FindGameObjectWithTag("Ball") != null)
            {
                if (FindObjectOfType<Ball>().speedChanger == true)
                {
                    ballObj.GetComponent<Rigidbody2D>().AddForce(finalSpeed * direction, ForceMode2D.Force);
                    if (ballObj.transform.childCount != 0)
                    {
                        FindObjectOfType<Trajectory>().deleteTrajectoryPoints();
                    }
                }
                // Drag is scheduled whenever a ball exists, even if no force was applied.
                Invoke("Drag", dragtime);
            }
        }
    }

    Vector2 direction;
    /// <summary>
    /// Converts a screen point to world space, keeping this object's z.
    /// </summary>
    Vector3 GetWorldPosition(Vector3 inputPosition)
    {
        Vector3 worldPoint = Camera.main.ScreenToWorldPoint(inputPosition);
        worldPoint.z = transform.position.z;
        return worldPoint;
    }
    /// <summary>
    /// Raises linear and angular drag on the thrown ball to 5 so it settles, only while
    /// Ball.dragged is set.
    /// </summary>
    public void Drag()
    {
        if (FindObjectOfType<Ball>() != null)
        {
            if (FindObjectOfType<Ball>().dragged == true)
            {
                ballObj.GetComponent<Rigidbody2D>().drag = 5;
                ballObj.GetComponent<Rigidbody2D>().angularDrag = 5;
            }
        }
    }
    public void LevelFailed()
    {
        // Rechecked because the ball may reach the goal during the half-second delay.
        if (myIngame.levelComp == false)
        {
            myIngame.LF();
        }
    }
}
