using UnityEngine;

public class MoveUp : MonoBehaviour
{
    float speed=1;

    // Update is called once per frame
    void Update()
    {
        // Rises at 1 unit per second until the first Goal found reports goal.
        if (FindObjectOfType<Goal>().goal == false)
        {
            transform.position += Vector3.up * speed * Time.deltaTime;
        }
    }
}
