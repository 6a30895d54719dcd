/*
 * Copies this object's world position into a shared Vector3 reference every frame.
 */
using UnityEngine;

public class PositionTracking : MonoBehaviour
{
    public Vector3Reference variable;
    private Transform thisTransform;

    void Start()
    {
        thisTransform = transform;
    }

    void Update()
    {
        variable.Value = thisTransform.position;
    }
}
