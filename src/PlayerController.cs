/*
 * On each Fire1 press, if portals aren't locked, locks them and spawns the mask prefab as a child
 * at this position. MaskController unlocks them when it ends.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{     
    public GameObject mask;
    public bool lockPortal;
    void Update()
    {   
        if (Input.GetButtonDown("Fire1") )
        {
             
            if (lockPortal==false)
            {
                lockPortal=true;
                var maskTransform = Instantiate(mask).transform;
                maskTransform.SetParent(transform);
                maskTransform.position=transform.position;
            }
        }
    }
}
