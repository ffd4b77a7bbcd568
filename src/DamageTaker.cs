/*
 * Takes damage at most once per invincibility window and turns each accepted hit into a stun.
 * StartTryingTakingDamage runs TryTakeDamage, which records the direction, changes health and
 * raises start_stun. The HandleStun loop, started once in Start, polls start_stun every frame. On
 * a raised flag it applies one-axis knockback through IStunnable and disables this object's
 * IDamageDealable until the stun timer expires. The two coroutines communicate only through
 * start_stun and currentDir.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DamageTaker : MonoBehaviour
{
    private Animator animator;
    private IStunnable stunnable;
    private IDamageDealable damageDealable;
    private HealthManager healthManager;
    public bool invincible = false;
    public bool stun = true;
    public float stun_time = 1;
    public float knockback_force = 4;
    public float invincible_time = 2;
    /// <summary>
    /// This flag is raised by TryTakeDamage and cleared by HandleStun, either when a stun starts or
    /// when it restarts the timer.
    /// </summary>
    private bool start_stun = false;
    private Vector2 currentDir = Vector2.zero;

    /// <summary>
    /// When this is true, damage requests still overwrite currentDir but change nothing else.
    /// </summary>
    public bool cheating;
    void Start()
    {
        stunnable = GetComponent<IStunnable>();
        healthManager = GetComponent<HealthManager>();
        animator = GetComponent<Animator>();
        damageDealable = GetComponent<IDamageDealable>();
        StartCoroutine(HandleStun());
    }

    private IEnumerator HandleStun()
    {
        while (true)
        {
            if (start_stun)
            {
                start_stun = false;
                // For example, dir (0.6, 0.8) times 4 gives (2.4, 3.2), and the x component is
                // then zeroed, leaving (0, 3.2). When both components are equal, x is the one
                // zeroed.
                Vector2 knockback = currentDir * knockback_force;

                // Restrict knockback to one axis by zeroing out the smaller component
                if (Mathf.Abs(knockback.x) > Mathf.Abs(knockback.y))
                    knockback.y = 0;
                else
                    knockback.x = 0;

                stunnable.StunStart(knockback);
                damageDealable?.Disable();
                Debug.Log("Stun handled");

                // A hit accepted during the stun resets this timer, so the stun ends stun_time
                // after the last such hit.
                float time_remaining = stun_time;

                // Wait for stun_time, restarting it whenever start_stun is triggered again
                while (true)
                {
                    // The decrement happens before the check, so a stun_time of 0 or less ends the
                    // stun after a single frame.
                    time_remaining -= Time.deltaTime;

                    if (start_stun) // If triggered again, reset timer
                    {
                        start_stun = false;
                        time_remaining = stun_time;
                    }

                    if (time_remaining <= 0)
                        break;

                    yield return null;
                }
                damageDealable?.Enable();
                stunnable.StunStop();
            }
            yield return null;
        }
    }

    public void StartTryingTakingDamage(float damage, Vector2 dir) 
    {
        StartCoroutine(TryTakeDamage(damage,dir));
    }

    private IEnumerator TryTakeDamage(float damage, Vector2 dir)
    {
        // The direction is stored before the cheating and invincibility checks, so even rejected
        // hits change the knockback of a stun that has not yet been handled.
        currentDir = dir;
        if (cheating){
            yield break;
        }
        if (!invincible)
        {
            // Invincibility is set before the wait, so OnTriggerStay calls arriving every physics
            // step add no damage until invincible_time has passed.
            invincible = true;
            if (damage > 0){
                // Objects that have a WallMasterCollider play the hit trigger on their parent's
                // Animator instead of their own.
                if (TryGetComponent(out WallMasterCollider _)) 
                {
                    transform.parent.GetComponent<Animator>().SetTrigger("hit");
                }
                else 
                {
                    animator.SetTrigger("hit");
                }
                healthManager.AlterHealth(-damage);
            }
            // The stun and invincibility apply even when damage is 0.
            if (stun)
            {
                start_stun = true;
            }
            
            yield return new WaitForSeconds(invincible_time);
            invincible = false;
        }
    }
}
