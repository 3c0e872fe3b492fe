using UnityEngine;

public class Air_Right : MonoBehaviour
{
    public GameObject prefab;
    public Vector3 startPos;

    // Start is called before the first frame update
    void Start()
    {
        // Spawns one prefab immediately, then one every 0.2 seconds: five per second.
        InvokeRepeating("Move", 0, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    void Move()
    {
        Instantiate(prefab, startPos, Quaternion.identity);
    }
}
