/*
 * Shows a dialogue. StartDialogue loads a Dialogue's sentences into a queue, and each
 * DisplayNextSentence call types the next one out one character per frame, ending the dialogue
 * once the queue is empty. The canvas group fades in when OnBecameVisibleDialog is called and
 * fades out in EndDialogue, which also turns the player's CharacterController back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class DialogueManager : MonoBehaviour
{
    public TextMeshProUGUI nameText;
    public TextMeshProUGUI dialogueText;

    public CanvasGroup dialogueCanvasGroup;
    /// <summary>
    /// Created in Start, so StartDialogue must not be called before Start has run.
    /// </summary>
    private Queue<string> sentences;

    void Start()
    {
        sentences = new Queue<string>();
    }

    public void StartDialogue(Dialogue dialogue)
    {
        nameText.text = dialogue.name;

        // Drops sentences left over from an earlier dialogue that ended before its queue was
        // empty.
        sentences.Clear();

        foreach(string sentence in dialogue.sentences)
        {
            sentences.Enqueue(sentence);
        }

        // Shows the first sentence right away; each later one needs another DisplayNextSentence
        // call.
        DisplayNextSentence();
    }

    public void DisplayNextSentence()
    {
        if(sentences.Count == 0)
        {
            EndDialogue();
            return;
        }
        string sentence = sentences.Dequeue();
        // Stops the line still being typed so two lines never interleave; a fade runs on.
        StopCoroutine(nameof(TypeSentence));
        StartCoroutine(nameof(TypeSentence), sentence);
    }

    IEnumerator TypeSentence (string sentence)
    {
        dialogueText.text = "";
        foreach (char letter in sentence.ToCharArray())
        {
            dialogueText.text += letter;
            // Adds one character per frame, so a 40-character sentence takes 40 frames to appear.
            yield return null;
        }
    }
    
    IEnumerator VisibleCanvas()
    {
        while(dialogueCanvasGroup.alpha < 1)
        {
            // Raises alpha by 0.2 every 0.1 seconds until it reaches 1.
            dialogueCanvasGroup.alpha += 0.2f;
            yield return new WaitForSeconds(0.1f);
        }
        StopCoroutine(VisibleCanvas());
    }
    
    public void OnBecameVisibleDialog(){
        StartCoroutine(nameof(VisibleCanvas));
    }
    
    IEnumerator InvisibleCanvas()
    {
        while(dialogueCanvasGroup.alpha > 0)
        {
            dialogueCanvasGroup.alpha -= 0.2f;
            yield return new WaitForSeconds(0.1f);
        }
        StopCoroutine(InvisibleCanvas());
    }

    public void EndDialogue()
    {
        // Stops a fade-in still running, so the two fades never work against each other.
        StopCoroutine(nameof(VisibleCanvas));
        StartCoroutine(InvisibleCanvas());
        // Finds the object tagged Player on each call.
        GameObject.FindGameObjectWithTag("Player").GetComponent<CharacterController>().enabled = true;
    }
}
