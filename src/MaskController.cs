/*
 * Runs one portal mask. Update starts OpenPortal, which grows the portal's scale in steps of 7 to
 * 450. If the left mouse button is held at that moment, StayOpen keeps growing it, then ResetMask
 * swaps every background and tilemap renderer between showing inside and outside the mask.
 * Otherwise, after delay seconds, ClosePortal shrinks it. Both endings unlock PlayerController on
 * characterGGJ and destroy this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Tilemaps;

public class MaskController : MonoBehaviour
{   
    public bool lockportal=true;
    /// <summary>
    /// The current uniform scale of the portal, starting from 0.
    /// </summary>
    float radius;
    /// <summary>
    /// Set at the start of OpenPortal so that Update doesn't start another opening each frame.
    /// </summary>
    public bool trigger;
    public GameObject portal;
    /// <summary>
    /// Whether the left mouse button is held, refreshed every frame.
    /// </summary>
    private bool stayTrigger;
    /// <summary>
    /// Seconds between growth steps while opening.
    /// </summary>
    public float openSpeed;
    /// <summary>
    /// Seconds the fully open portal waits before closing when the button isn't held.
    /// </summary>
    public float delay;
    /// <summary>
    /// The object passed in through Reference(GameObject) by LayerController.
    /// </summary>
    GameObject reference;
    /// <summary>
    /// These renderers sit two levels below the TileMap A and TileMap B objects, and ResetMask
    /// flips their mask mode.
    /// </summary>
    TilemapRenderer WorldA;
    TilemapRenderer WorldB;
    public GameObject backGA;
    public GameObject backGB;
    
    void Start()
    {
        backGA = GameObject.Find("backGA");
        backGB = GameObject.Find("backGB");

        Debug.Log(GameObject.Find("TileMap A").transform.GetChild(0).name);
        // Needs an object named TileMap A whose first child has a first child with a
        // TilemapRenderer; if that is missing, this line throws.
        WorldA = GameObject.Find("TileMap A").transform.GetChild(0).GetChild(0).GetComponent<TilemapRenderer>();  
        WorldB = GameObject.Find("TileMap B").transform.GetChild(0).GetChild(0).GetComponent<TilemapRenderer>(); 
        radius=0;
        trigger=false;
     
    }

    void Update()
    {
        
        // StartCoroutine runs OpenPortal up to its first yield straight away, so trigger is
        // already true by the next frame.
        if (!trigger)
        {
            StartCoroutine(OpenPortal());
                Debug.Log(radius);
        }

        if (Input.GetMouseButton(0))
        {
            stayTrigger = true;
        }
        else
        {
            stayTrigger = false;
        }

    }

    public IEnumerator OpenPortal()
    {
        trigger=true;
        // Example: from 0 in steps of 7, the loop stops at 455 after 65 ticks, the first value not
        // below 450.
        while (radius<450)
        {
            radius+=7;
            portal.GetComponent<Transform>().localScale=new Vector3(radius,radius,radius);    
            yield return new WaitForSeconds(openSpeed);
        }
        // The mouse button is checked only once, when opening finishes; holding it then picks
        // StayOpen over closing.
        if (stayTrigger)
        {
            StartCoroutine(StayOpen());
        }
        else
        {
            yield return new WaitForSeconds(delay);
            StartCoroutine(ClosePortal());
        }        
    }
    
    public IEnumerator ClosePortal()
    {
        // The loop runs until radius drops below zero, so from 455 the last scale set is -7.
        while (radius>=0)
        {   
            radius-=7;
            portal.GetComponent<Transform>().localScale=new Vector3(radius,radius,radius);
            yield return new WaitForSeconds(0.001f);
        }
        yield return new WaitForSeconds(0);
        StopCoroutine(OpenPortal());
        trigger=false;
        // Lets PlayerController spawn a new mask before this one is removed.
        GameObject.Find("characterGGJ").GetComponent<PlayerController>().lockPortal=false;
        Destroy(gameObject);
    }
    
    public IEnumerator StayOpen()
    {
        // The loop continues while the button is held or radius is under 5000. Example: from 455,
        // after release it stops at 5055 after 46 ticks.
        while (stayTrigger || radius<5000)
        {  
            StopCoroutine(OpenPortal());
            StopCoroutine(ClosePortal());
            radius+=100;
            portal.GetComponent<Transform>().localScale=new Vector3(radius,radius,radius);
            

            yield return new WaitForSeconds(0.001f);  
        } 
        yield return new WaitForSeconds(0);
        trigger=true;   
        // Besides flipping mask modes, ResetMask zeroes this object's scale and deactivates it.
        ResetMask();
        GameObject.Find("characterGGJ").GetComponent<PlayerController>().lockPortal=false;
        Destroy(gameObject);
    }

    public void ResetMask()
    {
        //BackgroundA
        if ( backGA.GetComponentInChildren<SpriteRenderer>().maskInteraction == SpriteMaskInteraction.VisibleInsideMask)
        {
            foreach (var item in backGA.GetComponentsInChildren<SpriteRenderer>())
            {
                item.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
            }
        }
        else
        {
            foreach (var item in backGA.GetComponentsInChildren<SpriteRenderer>())
            {
                item.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            }
        }

        //BackgroundB
        if ( backGB.GetComponentInChildren<SpriteRenderer>().maskInteraction == SpriteMaskInteraction.VisibleInsideMask)
        {
            foreach (var item in backGB.GetComponentsInChildren<SpriteRenderer>())
            {
                item.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
            }
        }
        else
        {
            foreach (var item in backGB.GetComponentsInChildren<SpriteRenderer>())
            {
                item.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            }
        }


        // WorldA is itself a TilemapRenderer, so the search includes it as well as any renderers
        // below it.
        if ( WorldA.GetComponentInChildren<TilemapRenderer>().maskInteraction == SpriteMaskInteraction.VisibleInsideMask)
        {
            foreach (var item in WorldA.GetComponentsInChildren<TilemapRenderer>())
            {
                item.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
            }
        }
        else
        {
            foreach (var item in WorldA.GetComponentsInChildren<TilemapRenderer>())
            {
                item.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            }
        }

        if ( WorldB.GetComponentInChildren<TilemapRenderer>().maskInteraction == SpriteMaskInteraction.VisibleInsideMask)
        {
            foreach (var item in WorldB.GetComponentsInChildren<TilemapRenderer>())
            {
                item.maskInteraction = SpriteMaskInteraction.VisibleOutsideMask;
            }
        }
        else
        {
            foreach (var item in WorldB.GetComponentsInChildren<TilemapRenderer>())
            {
                item.maskInteraction = SpriteMaskInteraction.VisibleInsideMask;
            }
        }        



        // This resets this mask object itself, separate from the portal object the coroutines
        // scale.
        transform.localScale=Vector3.zero;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called by LayerController while it overlaps a Portal; it only stores the object.
    /// </summary>
    public void Reference(GameObject reference)
    {
        this.reference = reference;
    }

    private void Reference()
    {
        reference.GetComponent<BoxCollider2D>().isTrigger=true;
    }
}
