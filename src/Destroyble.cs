/*
 * Breakable obstacle that hides its sprite, disables its chosen colliders and plays the breaking
 * sound when a body whose tag contains Ball hits it. Any left click while a Ball-tagged object
 * exists restores it, so each new shot starts with the obstacle whole.
 */
using UnityEngine;

public class Destroyble : MonoBehaviour
{
    public bool polygon;
    /// <summary>
    /// box and polygon pick which collider kinds are toggled, and both may be set.
    /// </summary>
    public bool box=true;
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            if (GameObject.FindGameObjectWithTag("Ball") != null)
            {
                GetComponent<SpriteRenderer>().enabled = true;
                if (box)
                {
                    GetComponent<BoxCollider2D>().enabled = true;
                }
                if (polygon)
                {
                    GetComponent<PolygonCollider2D>().enabled = true;
                }
            }
        }
    }

    private void OnCollisionEnter2D(Collision2D incoming)
    {
        if (incoming.collider.tag.Contains("Ball"))
        {
            GetComponent<SpriteRenderer>().enabled = false;
            if (box)
            {
                GetComponent<BoxCollider2D>().enabled = false;
            }
            SoundController._sound.breaking.Play();
            if (polygon)
            {
                GetComponent<PolygonCollider2D>().enabled = false;
            }

        }
    }
}
