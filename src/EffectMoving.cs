/*
 * Spawns a copy of obj at pos whenever any collider enters this trigger, whatever its tag.
 */
using UnityEngine;

public class EffectMoving : MonoBehaviour
{
    public GameObject obj;
    public Transform pos;
    void Start()
    {
        
    }
    void Update()
    {
        
    }
    private void OnTriggerEnter2D(Collider2D hit)
    {
        Instantiate(obj, pos.transform.position, Quaternion.identity);
    }
}
