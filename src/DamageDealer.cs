/*
 * A component holding a damage amount; its OnEnable is empty.
 */
using UnityEngine;

public class DamageDealer : MonoBehaviour
{
    public FloatReference damageAmount;

    void OnEnable()
    {

    }
}
