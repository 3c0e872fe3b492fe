using UnityEngine;

public class BallBase : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 ballPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // Zeroing z keeps the marker on the 2D plane despite camera depth.
        ballPos.z = 0;

        if (Input.GetMouseButton(0))
        {
            transform.position = ballPos;

            // Without a Ball, FindGameObjectWithTag would return null.
            if (GameObject.FindGameObjectsWithTag("Ball").Length > 0)
            {
                transform.localEulerAngles = GameObject.FindGameObjectWithTag("Ball").transform.localEulerAngles;
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            // Release removes the marker itself.
            Destroy(gameObject);
        }
    }
}
