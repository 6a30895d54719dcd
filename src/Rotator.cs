/*
 * Spins this object around z at -85 degrees per second. Start overwrites any inspector speed.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    public float speedRotate;

    void Start()
    {
        speedRotate= -85;
    }
    void Update()
    {
        transform.Rotate(Vector3.forward * speedRotate * Time.deltaTime);
    }
}
