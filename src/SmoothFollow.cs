/*
 * Holds a camera target plus distance and height; SetTarget only replaces the target.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance;
    public float height;

    public void SetTarget(Transform newTarget)
    {
        target = newTarget;
    }
}
