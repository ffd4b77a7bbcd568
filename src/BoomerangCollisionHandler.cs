/*
 * Handles boomerang trigger contacts. Hitting a collider with target_tag on the way out flips the
 * boomerang to returning and aims it back. Touching its thrower destroys it.
 */
using UnityEngine;

public class BoomerangCollisionHandler : MonoBehaviour
{
    public string target_tag = "enemy";
    BoomerangFlyer flyer;
    ProjectileInitiator initiator;
    Rigidbody rb;
    float time;

    BoomerangDestroyer destroyer;
    void Start()
    {
        flyer = GetComponent<BoomerangFlyer>();
        initiator = GetComponent<ProjectileInitiator>();
        rb = GetComponent<Rigidbody>();
        destroyer = GetComponent<BoomerangDestroyer>();

        
        time = Time.time;
    }

    private void MoveBack()
    {
        // Turns the boomerang toward the thrower while keeping its current speed; one with no
        // thrower keeps its course.
        if (initiator.thrower == null)
        {
            return;
        }
        rb.velocity = (initiator.thrower.transform.position - transform.position).normalized * rb.velocity.magnitude;
        return;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == initiator.thrower)
        {
            // The 0.5 second grace since Start stops the boomerang being destroyed while it still
            // overlaps the thrower at launch. Once it is returning, it is caught at any time.
            if (flyer.returning || (Time.time - time) > 0.5)
            {
                destroyer.Destroy();
                return;
            }
        }
        if (other.tag == target_tag && !flyer.returning)
        {
            flyer.returning = true;
            MoveBack();
        }

        return;
    }
}
