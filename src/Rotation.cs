/*
 * Spins this object around the z axis by rotateSpeed degrees per second.
 */
using UnityEngine;

public class Rotation : MonoBehaviour
{
    public float rotateSpeed = 200;
    void Start()
    {
        
    }

    void Update()
    {
        transform.Rotate(0, 0, rotateSpeed*Time.deltaTime);
    }
}
