/*
 * While active, on each physics step that a collider tagged target_tag stays inside this trigger,
 * it sends a damage request to that object's DamageTaker, or to its parent's DamageTaker when the
 * collider itself has none. Disable and Enable switch this off and on. DamageTaker calls them on
 * the IDamageDealable of its own object while that object is stunned.
 */
using UnityEngine;

public class DamageStunTrigger : MonoBehaviour, IDamageDealable
{
    /// <summary>
    /// This value is negative for damage and is negated before it is sent, so the default of -1
    /// becomes a damage of 1.
    /// </summary>
    public float health_change = -1;
    public string target_tag = "enemy";
    private bool active = true;
    public bool is_boomerang;
    
    public void Disable()
    {
        active = false;
    }
    public void Enable()
    {
        active = true;
    }
    void OnTriggerStay(Collider other)
    {

        if (active){
            if (other.tag == target_tag)
            {
                // The direction points from this trigger toward the other object. Converting to
                // Vector2 drops the z component.
                Vector2 knockbackDir = (other.transform.position - transform.position).normalized;
                DamageTaker damageTaker = other.GetComponent<DamageTaker>();
                HealthManager healthManager = other.GetComponent<HealthManager>();
                
                if (damageTaker == null)
                {
                    damageTaker = other.transform.parent.GetComponent<DamageTaker>();
                    healthManager = other.transform.parent.GetComponent<HealthManager>();
                }

                // A boomerang hitting a non-player target with max_health above 1 sends zero
                // damage and zero direction. DamageTaker then skips the hit animation and the
                // health change, but still applies invincibility and a stun with no knockback.
                if (is_boomerang && healthManager.max_health > 1 && target_tag != "player")
                {
                    damageTaker.StartTryingTakingDamage(0, Vector2.zero);
                }
                else 
                {
                    damageTaker.StartTryingTakingDamage(-health_change, knockbackDir);
                }
                
            }
        }
    }
}
