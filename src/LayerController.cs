/*
 * Makes this object's box collider solid while it overlaps a Portal-tagged trigger, and passes
 * this object to that portal's MaskController. The collider turns back into a trigger when its
 * collision with a Portal ends.
 */
using UnityEngine;

public class LayerController : MonoBehaviour
{
    BoxCollider2D myCollider;

    void Start()
    {
        myCollider= GetComponent<BoxCollider2D>();
    }


    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Portal"))
        {   
            myCollider.isTrigger=false;
            collision.GetComponent<MaskController>().Reference(gameObject);
             
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.CompareTag("Portal"))
        {   
            myCollider.isTrigger=false;
            collision.GetComponent<MaskController>().Reference(gameObject);   
        }
    }
    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Portal"))
        {
            myCollider.isTrigger=true;
            Debug.Log("Collision exit");
        }
    }
}
