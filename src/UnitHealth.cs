/*
 * Tracks hit points in shared float references. Awake sets starting HP to the maximum, and
 * OnEnable optionally restores current HP to it. TakeDamage and Recover change current HP and
 * raise the matching event.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;


public class UnitHealth : MonoBehaviour
{
    public FloatReference currentHp;
    public FloatReference startingHp;
    public FloatReference maxHP;
    public bool resetHp;

    public UnityEvent damageEvent;
    public UnityEvent deathEvent;
    public UnityEvent recoverEvent;

    private void Awake() {
        startingHp.Value=maxHP;
    }

    private void OnEnable() {
        if(resetHp){
            currentHp.Value = startingHp;
        }
    }


    public bool TakeDamage(float damageAmount){
        currentHp.Value -= damageAmount;
        // Zero counts as death; for example, 5 HP minus 5 invokes deathEvent and returns true.
        if(currentHp <= 0) {
            deathEvent.Invoke();
            return true;
        }else{
            damageEvent.Invoke();
            return false;
        }
    }

    public void Recover(float amount){
        currentHp.Value += amount;
        recoverEvent.Invoke();
    }
}
