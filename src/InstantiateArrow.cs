/*
 * Spawns obj at the fixed world position pos each time a collider whose tag contains Arrow leaves
 * this trigger.
 */
using UnityEngine;

public class InstantiateArrow : MonoBehaviour
{
    public Vector3 pos;
    public GameObject obj;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void OnTriggerExit2D(Collider2D hit)
    {
        if (hit.tag.Contains("Arrow"))
        {
            Debug.Log("Arrow");
            Instantiate(obj, pos, Quaternion.identity);
        }
    }
}
