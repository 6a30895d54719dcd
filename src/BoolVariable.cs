/*
 * An asset holding one bool that several references can share.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Variables/BoolVariable")]
public class BoolVariable : ScriptableObject
{
    public bool Value;
}
