/*
 * An asset holding one Vector2 that several references can share.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Variables/Vector2Variable")]
public class Vector2Variable : ScriptableObject
{
    public Vector2 Value;
}
