/*
 * Damages the sibling UnitHealth from any DamageDealer trigger it stays inside, at most once per
 * intangibleTime seconds.
 */
using UnityEngine;

namespace Game
{
    [RequireComponent(typeof(UnitHealth))]
    public class DamageDetector : MonoBehaviour
    {
        public float intangibleTime;

        UnitHealth unit;
        float lastHitTime;
        
        void Awake()
        {
            unit = GetComponent<UnitHealth>();
        }
        
        void OnEnable()
        {}

        void OnTriggerStay2D(Collider2D collider)
        {
            var damageDealer = collider.GetComponent<DamageDealer>();
            // Colliders without a DamageDealer are ignored.
            if (damageDealer != null)
            {
                // lastHitTime starts at 0, so no hit lands until intangibleTime has passed since load.
                if (Time.time - lastHitTime > intangibleTime) {
                    // With intangibleTime 0.5, a hit at 2.0 blocks further hits from every dealer
                    // until after 2.5.
                    lastHitTime = Time.time;
                    unit.TakeDamage(damageDealer.damageAmount);
                    }
            }
        }
    }
}
