/*
 * Moves this object through paired portals. Entering an "In" or "Out" trigger saves its velocity,
 * makes it kinematic, and shrinks and spins it at the portal's centre. One second later, ChangePos
 * or ChangePos1 moves it to the paired portal, found by name, and Update grows it back with the
 * opposite spin. After another 1.2 seconds, RestoreMotion makes it dynamic again with the saved
 * velocity. Two seconds after that, CollidAct re-enables the destination's collider, which was
 * disabled on entry so that landing there cannot start a jump straight back.
 */
using UnityEngine;

public class Teleport_Both : MonoBehaviour
{
    GameObject target, arrival;
    public GameObject blueParticle;
    public GameObject redParticle;
    /// <summary>
    /// sucked drives the shrink phase and suckedOut the grow phase; ChangePos and ChangePos1 turn
    /// the first off as they turn the second on.
    /// </summary>
    bool sucked = false, suckedOut = false;
    Vector3 Vel;

    void Update()
    {
        if (sucked)
        {
            // Only x is checked. Scale changes by 0.02 per frame, so going from 1 to 0 takes about
            // 50 frames, and the speed depends on frame rate.
            if (transform.localScale.x > 0)
            {
                transform.localScale = transform.localScale - new Vector3(0.02f, 0.02f, 0.02f);
            }
            transform.Rotate(0, 0, 20);
        }
        if (suckedOut)
        {
            if (transform.localScale.x < 1f)
            {
                transform.localScale = transform.localScale + new Vector3(0.02f, 0.02f, 0.02f);
            }
            transform.Rotate(0, 0, -20);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Teleport")
        {
            // If the name matches none of these, target keeps whatever it held before.
            if(col.gameObject.name == "Teleport In")
            {
                target = GameObject.Find("Teleport Out");
            }
            if (col.gameObject.name == "Teleport In (1)")
            {
                target = GameObject.Find("Teleport Out (1)");
            }
            if (col.gameObject.name == "Teleport In (2)")
            {
                target = GameObject.Find("Teleport Out (2)");
            }
            if (col.gameObject.name == "Teleport In (3)")
            {
                target = GameObject.Find("Teleport Out (3)");
            }
            target.GetComponent<CircleCollider2D>().enabled = false;
            // Saved before zeroing so RestoreMotion can restore the same speed and direction after the
            // jump.
            Vel = GetComponent<Rigidbody2D>().velocity;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            sucked = true;
            // Snaps the object to the portal's centre so the shrink happens on the portal.
            transform.position = col.transform.position;

            Instantiate(blueParticle, col.transform.position, Quaternion.identity);
            // Invoke looks the method up by its name string, so renaming ChangePos breaks this
            // call without a compile error.
            Invoke("ChangePos", 1f);
        }
    
    
        // Mirrors the path above with the particle colours swapped, then hands off to ChangePos1.
        if (col.gameObject.tag == "TeleportOut")
        {
            if (col.gameObject.name == "Teleport Out")
            {
                target = GameObject.Find("Teleport In");
            }
            if (col.gameObject.name == "Teleport Out (1)")
            {
                target = GameObject.Find("Teleport In (1)");
            }
            if (col.gameObject.name == "Teleport Out (2)")
            {
                target = GameObject.Find("Teleport In (2)");
            }
            if (col.gameObject.name == "Teleport Out (3)")
            {
                target = GameObject.Find("Teleport In (3)");
            }
            target.GetComponent<CircleCollider2D>().enabled = false;
            Vel = GetComponent<Rigidbody2D>().velocity;
            gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Kinematic;
            sucked = true;
            transform.position = col.transform.position;

            Instantiate(redParticle, col.transform.position, Quaternion.identity);
            Invoke("ChangePos1", 1f);
        }
    }

    void ChangePos()
    {
        sucked = false;
        suckedOut = true;
        transform.position = target.transform.position;
        Instantiate(redParticle, target.transform.position, Quaternion.identity);
        Invoke("RestoreMotion", 1.2f);
    }
    void ChangePos1()
    {
        sucked = false;
        suckedOut = true;
        transform.position = target.transform.position;
        Instantiate(blueParticle, target.transform.position, Quaternion.identity);
        Invoke("RestoreMotion", 1.2f);
    }
    void RestoreMotion()
    {
        suckedOut = false;
        gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;
        GetComponent<Rigidbody2D>().velocity = Vel;
        // Kept apart from target, which the next portal can change before CollidAct runs.
        arrival = target;
        Invoke("CollidAct", 2f);
    }
    /// <summary>
    /// Runs two seconds after motion resumes, giving the object time to move off the destination
    /// portal before its trigger works again.
    /// </summary>
    void CollidAct()
    {
        arrival.GetComponent<CircleCollider2D>().enabled = true;
    }
}
