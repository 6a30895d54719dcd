/*
 * Hands its Dialogue to the linked DialogueManager whenever TriggerDialogue is called.
 */
using UnityEngine;

public class DialogueTrigger : MonoBehaviour
{
    public Dialogue dialogue;
    public DialogueManager dm;
    public int numberDialog;

    public void TriggerDialogue()
    {
        dm.StartDialogue(dialogue);
    }
}
