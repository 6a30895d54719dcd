using UnityEngine;

public class PlayerController : MonoBehaviour
{     
    public GameObject mask;
    public bool lockPortal;
    void Update()
    {   
        if (Input.GetButtonDown("Fire1") )
        {
             
            // lockPortal allows one portal at a time; MaskController clears it when the portal
            // ends.
            if (lockPortal==false)
            {
                lockPortal=true;
                var instantiate = Instantiate(mask).transform;
                instantiate.transform.SetParent(transform);
                instantiate.transform.position=transform.position;
            }
        }
    }
}
