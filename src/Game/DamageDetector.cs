using UnityEngine;

namespace Game
{
    [RequireComponent(typeof(UnitHealth))]
    public class DamageDetector : MonoBehaviour
    {
        public float intangibleTime;

        UnitHealth unit;
        float auxTime;
        
        void Awake()
        {
            unit = GetComponent<UnitHealth>();
        }
        
        void OnEnable()
        {}

        /// <summary>
        /// Stay rather than Enter, so a hazard kept in contact hits again after each window.
        /// </summary>
        void OnTriggerStay2D(Collider2D collider)
        {
            var damageDealer = collider.GetComponent<DamageDealer>();
            if (damageDealer != null)
            {
                // auxTime starts at 0, so no hit lands until intangibleTime has passed since load.
                if (Time.time - auxTime > intangibleTime) {
                    auxTime = Time.time;
                    unit.TakeDamage(damageDealer.damageAmount);
                    }
            }
        }
    }
}
