/*
 * An asset holding one Vector3 that several references can share.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Variables/Vector3Variable")]
public class Vector3Variable : ScriptableObject
{
    public Vector3 Value;
}
