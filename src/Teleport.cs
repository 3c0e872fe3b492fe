/*
 * Spinning portal that moves any collider entering its trigger to target's position. target's
 * circle collider is switched off for 0.2 s, so the arriving object does not set off a trigger on
 * target straight away.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    public GameObject target;

    public float rotateSpeed=200;
    void OnTriggerEnter2D(Collider2D incoming)
    {
        incoming.transform.position = target.transform.position;
        target.GetComponent<CircleCollider2D>().enabled = false;
        Invoke("ColliderEnable",0.2f);
    }
    // Update is called once per frame
    void Update()
    {
        transform.Rotate(0,0, rotateSpeed * Time.deltaTime);
    }
    void ColliderEnable()
    {
        target.GetComponent<CircleCollider2D>().enabled = true;
    }
}
