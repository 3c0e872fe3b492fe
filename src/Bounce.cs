/*
 * Bumper that pushes a Ball-tagged body away from its centre with a fixed force of magnitude. It
 * also plays the bounce sound and runs the Bounce animation for one second.
 */
using UnityEngine;

public class Bounce : MonoBehaviour
{
    private Animator anim;
    public float magnitude=2500;
    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D other)
    {
        if(other.collider.CompareTag("Ball"))
        {
            // dir points from the ball to the bumper, so the force below uses -dir to push
            // outward.
            Vector3 dir= transform.position- other.transform.position;
            SoundController._sound.bounce.Play();
            anim.SetBool("Bounce", true);
            dir.Normalize();
            other.collider.GetComponent<Rigidbody2D>().AddForce(-dir *magnitude);
            Invoke("AnimationOff", 1f);
        }
    }
    void AnimationOff()
    {
        anim.SetBool("Bounce", false);
    }
}
