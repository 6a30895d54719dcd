/*
 * A shared float asset. ApplyChange adds the amount, so a negative amount subtracts.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "ScriptableObjects/Variables/FloatVariable")]
public class FloatVariable : ScriptableObject
{
    public float Value;

    public void ApplyChange(float amount)
    {
        Value += amount;
    }
}
