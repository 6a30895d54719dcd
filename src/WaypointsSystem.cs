/*
 * Moves a kinematic body around the waypoints in order, wrapping back to the first after the last.
 * Each physics step moves it toward the current point at speed units per second.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody2D))]
public class WaypointsSystem : MonoBehaviour
{
    public List<Transform> waypoints;
    public float speed;

    private int indexPoint;
    private Transform thisTransform;
    private Rigidbody2D thisRigidbody;

    void Start()
    {
        thisTransform = transform;
        thisRigidbody = GetComponent<Rigidbody2D>();
        thisRigidbody.bodyType = RigidbodyType2D.Kinematic;
    }

    void FixedUpdate()
    {
        // With an empty list this check fails every step, so the body never moves.
        if (indexPoint < waypoints.Count)
        {
            var direction = waypoints[indexPoint].position - thisTransform.position;
            // 0.1 is a squared distance, so the arrival radius is about 0.32 units.
            if (direction.sqrMagnitude > 0.1f)
            {
                thisRigidbody.position += (Vector2)direction.normalized * speed * Time.deltaTime;
            }
            else
            {
                indexPoint++;
                if (indexPoint == waypoints.Count)
                {
                    indexPoint = 0;
                }
            }
        }
    }

}
