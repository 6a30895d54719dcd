/*
 * Sets the ground flag when this trigger touches any collider not tagged Player. It never clears
 * the flag.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider2D))]
public class GroundValidator : MonoBehaviour
{
    public BoolReference Onground;



    void OnTriggerEnter2D(Collider2D other)
    {
        if (other != null && other.tag != "Player")
        {
            Onground.Value = true;
        }
    }


}
