using UnityEngine;

public class AirLeft : MonoBehaviour
{
    public GameObject prefab;
    public Vector3 startPos;

    // Start is called before the first frame update
    void Start()
    {
        // First spawn happens at once; after that one every 0.2 seconds.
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
