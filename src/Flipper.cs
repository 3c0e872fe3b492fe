/*
 * Trigger that, when a Ball-tagged collider enters, makes obj's rigidbody dynamic and kicks it
 * upward with an impulse of force.
 */
using UnityEngine;

public class Flipper : MonoBehaviour
{
    public GameObject obj;
    private Rigidbody2D rb;
    public float force = 300;
    void Start()
    {
        rb = obj.GetComponent<Rigidbody2D>();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D hit)
    {
        if (hit.tag.Contains("Ball"))
        {
            // Must come first, since forces have no effect on a kinematic body.
            rb.isKinematic=false;
            rb.AddForce(Vector2.up*force,ForceMode2D.Impulse);
        }
    }
    void KinematicActivate()
    {
    }
}
