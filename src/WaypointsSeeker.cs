using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves kinematically via waypoints toward the target. The chosen waypoint has the smallest sum of
/// squared distances to the target and to this enemy.
/// </summary>
[RequireComponent(typeof(Rigidbody2D))]
public class WaypointsSeeker : MonoBehaviour
{
    public List<Transform> waypoints;
    public Vector3Reference target;
    public float speed;

    private Rigidbody2D thisRigidbody;
    private Transform thisTransform;
    private Transform nearestPoint;
    private Transform previousPoint;//El anterior mas cercano al player
    private float nearestDistance;
    public Transform nextPoint;

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        thisRigidbody.bodyType = RigidbodyType2D.Kinematic;
        thisTransform = transform;
        previousPoint = null;
    }


    void FixedUpdate()
    {
        if (nextPoint != null)
        {
            var toPoint = nextPoint.position - thisTransform.position;

            // 0.1 is a squared distance, so arrival means within about 0.32 units.
            if (toPoint.sqrMagnitude > 0.1f)
            {
                thisRigidbody.position += new Vector2(toPoint.x, toPoint.y).normalized * speed * Time.deltaTime;
            }
            else
            {
                // Remembering the reached point keeps it from being picked again, so the enemy
                // then heads straight for the target.
                previousPoint = nextPoint;
                nextPoint = null;
            }
        }
        else
        {
            if (waypoints.Count > 0)
            {
                //Se busca el primer punto mas cercano al player
                nearestPoint = waypoints[0];
                // Score example: target 3 units from the point and enemy 4 units from it gives 9 +
                // 16 = 25.
                nearestDistance = (target - nearestPoint.position).sqrMagnitude + (thisTransform.position - nearestPoint.position).sqrMagnitude;

                //Se busca el punto mas cercano al player
                foreach (var item in waypoints)
                {
                    var currentDistance = (target - item.position).sqrMagnitude + (thisTransform.position - item.position).sqrMagnitude;
                    // Strict comparison keeps the earliest waypoint on ties.
                    if (nearestDistance > currentDistance)
                    {
                        nearestPoint = item;
                        nearestDistance = currentDistance;
                    }
                }

                //Si el punto mas cercano real es distinto a el anterior mas cercano de los puntos se movera hacia ese
                if (previousPoint != nearestPoint)
                {
                    previousPoint = nextPoint;
                    nextPoint = nearestPoint;
                }
                else
                {
                    //Mueve el enemigo hacia el player pq es el mas cercano
                    Debug.Log("Mas cercano es el siguiente");
                    var toTarget = target - thisTransform.position;
                    if (toTarget.sqrMagnitude > 0.1f)
                    {
                        thisRigidbody.position += new Vector2(toTarget.x, toTarget.y).normalized * speed * Time.deltaTime;
                    }
                }
            }
        }
    }
}
