/*
 * An asset holding one int that several references can share.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Variables/IntVariable")]
public class IntVariable : ScriptableObject
{
    public int Value;
}
