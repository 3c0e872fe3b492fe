/*
 * Destroys its own GameObject once it passes a set position. With _x set, the limit is xValue,
 * below it when isLeft and less are both set, or above it when greater is set. With _y set, the
 * limit is below yValue. The checks run every frame.
 */
using UnityEngine;

public class DeletingObjects : MonoBehaviour
{
    public bool _x;
    public bool _y;

    public float xValue;
    public float yValue;

    public bool less;
    public bool greater;

    public bool isLeft;
    public bool isRight;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (_x)
        {
            if (isLeft)
            {
                if (less)
                {
                    if (gameObject.transform.position.x < xValue)
                    {
                        Destroy(gameObject);
                    }
                }
            }
            // Unlike the less check, this one does not require isLeft or isRight.
            if (greater) { 
                if (gameObject.transform.position.x > xValue)
            {
                Destroy(gameObject);
            }
            }
        }
        if(_y)
        {
            if (gameObject.transform.position.y < yValue)
            {
                Destroy(gameObject);
            }
        }
        
    }
}
