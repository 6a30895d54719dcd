/*
 * Dialogue data: a speaker name and sentences edited as multiline text.
 */
using UnityEngine;

[System.Serializable]
public class Dialogue 
{
    public string name;

    [TextArea(3, 10)]
    public string[] sentences;
}
