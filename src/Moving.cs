/*
 * On any collision, jumps this object up to 50 units toward the negated position of the body it
 * hit.
 */
using UnityEngine;

public class Moving : MonoBehaviour
{
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter2D(Collision2D hit)
    {
        transform.position = Vector3.MoveTowards(gameObject.transform.position, -hit.transform.position,50);
    }
}
