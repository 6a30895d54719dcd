/*
 * Freezes the player and starts the first dialogue the first time a Player-tagged collider enters
 * this trigger. The validate flag stops it from firing again.
 */
using UnityEngine;

public class ActivateDialog : MonoBehaviour
{
    public bool validate = false;
    public void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Afuera");
        if (other.tag == "Player" && validate == false)
        {
            validate = true;
            other.GetComponent<CharacterController>().enabled = false;
            GameObject.Find("DialogueManager").GetComponent<DialogueManager>().OnBecameVisibleDialog();
            GameObject.Find("Dialogue1").GetComponent<DialogueTrigger>().TriggerDialogue();
            Debug.Log("Active dialogo");
        }
    }
}
