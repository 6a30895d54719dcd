/*
 * Each frame, moves the camera to the object named characterGGJ, clamping x and y to the level
 * bounds and keeping its own z.
 */
using UnityEngine;

public class CamaraFollow : MonoBehaviour
{
    public float LevelxMax ;
    public float LevelyMax ;
    public float LevelxMin ;
    public float LevelyMin ;
    private Transform target;
    void Start()
    {
        target = GameObject.Find("characterGGJ").transform;
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(Mathf.Clamp(target.position.x,LevelxMin,LevelxMax),Mathf.Clamp(target.position.y,LevelyMin,LevelyMax),transform.position.z);
    }
}
