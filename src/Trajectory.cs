using UnityEngine;

public class Trajectory : MonoBehaviour
{
    /// <summary>
    /// Deletes the aiming dots, which are the children of this object.
    /// </summary>
    public void deleteTrajectoryPoints()
    {
        foreach (Transform point in transform)
        {
            Destroy(point.gameObject);
        }
    }
}
