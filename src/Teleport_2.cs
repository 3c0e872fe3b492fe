/*
 * Spinning portal that moves any collider entering its trigger to target's position, without
 * pausing the target's collider as Teleport does.
 */
using UnityEngine;

public class Teleport_2 : MonoBehaviour
{
    public GameObject target;

    public float rotateSpeed = 200;
    void OnTriggerEnter2D(Collider2D incoming)
    {
        incoming.transform.position=target.transform.position;
    }
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0, 0, rotateSpeed * Time.deltaTime);
    }
}
