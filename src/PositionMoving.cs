/*
 * Slides this object left or right at speed and reverses when it enters a trigger whose tag
 * contains Left or Right. Its start position is logged.
 */
using UnityEngine;

public class PositionMoving : MonoBehaviour
{
    public bool right;
    public bool left;
    public float speed;
    void Start()
    {
        Debug.Log(transform.position);
    }
    void Update()
    {
        // When both flags are set or both are clear, the object stays still.
        if (right && !left)
        {
            transform.position += Vector3.right * speed * Time.deltaTime;
            
        }
        if(!right && left)
        {
            transform.position +=Vector3.left * speed * Time.deltaTime;
        }
    }
    private void OnTriggerEnter2D(Collider2D hit)
    {
        // Matching is case-sensitive, so these capitalised words differ from the lowercase ones
        // Movement uses.
        if(hit.tag.Contains("Left"))
        {
            left = true;
            right = false;
        }
        if(hit.tag.Contains("Right"))
        {
            left = false;
            right = true;
        }
    }
}
