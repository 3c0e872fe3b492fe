/*
 * Moves this object in one direction at speed each frame; if several flags are set, right beats
 * left, up and down in that order. Entering a trigger whose tag contains left, right, up or down
 * switches to that direction. Colliding with anything not tagged exactly Ball reverses along the
 * current axis.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    public bool right;
    public bool left;
    public bool up;
    public bool down;
    public float speed;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (right)
        {
            // Scaled by deltaTime, so speed 2 covers 2 units per second whatever the frame rate.
            gameObject.transform.position += Vector3.right * Time.deltaTime * speed;
        }
        else if (left)
        {
            gameObject.transform.position += Vector3.left * Time.deltaTime * speed;
        }
        else if (up)
        {
            transform.position += Vector3.up * Time.deltaTime * speed;
        }
        else if (down)
        {
            transform.position += Vector3.down * Time.deltaTime * speed;
        }
    }
    private void OnTriggerEnter2D(Collider2D hit)
    {
        // Contains is case-sensitive, so the tag must hold the lowercase word; if a tag holds
        // several words, the last matching check below wins.
        if (hit.tag.Contains("left"))
        {
            right = false;
            left = true;
            up = false;
            down = false;
        }
        if (hit.tag.Contains("right"))
        {
            left = false;
            right = true;
            up = false;
            down = false;
        }
        if (hit.tag.Contains("up"))
        {
            left = false;
            right = false;
            up = true;
            down = false;
        }
        if (hit.tag.Contains("down"))
        {
            left = false;
            right = false;
            up = false;
            down = true;
        }
    }
    private void OnCollisionEnter2D(Collision2D hit)
    {
        // An exact comparison, unlike the Contains checks in the trigger handler.
        if (hit.collider.tag != "Ball")
        {
            // Only the active axis's flag pair is swapped; with no flag set nothing changes.
            if (right)
            {
                right = false;
                left = true;
            }
            else if (left)
            {
                right = true;
                left = false;
            }
            else if (up)
            {
                down = true;
                up = false;
            }
            else if (down)
            {
                up = true;
                down = false;
            }
        }
    }
}
