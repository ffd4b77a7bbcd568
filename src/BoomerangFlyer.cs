/*
 * Steers a thrown boomerang back toward its thrower every frame; a boomerang with no thrower is
 * left alone.
 */
using UnityEngine;

public class BoomerangFlyer : MonoBehaviour
{

    private Rigidbody rb;
    private ProjectileInitiator initiator;
    private float time;
    public float force_magnitude = 4f;
    public bool returning;
    public bool custom_feature_boomerang;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        initiator = GetComponent<ProjectileInitiator>();
        time = Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if(initiator.thrower == null)
        {
            return;
        }
        

        // In custom mode only a constant pull toward the thrower applies.
        if(custom_feature_boomerang)
        {
            rb.AddForce((initiator.thrower.transform.position - transform.position).normalized * force_magnitude);
            return;
        }

        // After one second in flight, the velocity points straight at the thrower at its current
        // speed. Before that, the added pull only slows the outbound throw.
        if ((Time.time - time) > 1f)
        {
            
            rb.velocity = (initiator.thrower.transform.position - transform.position).normalized * rb.velocity.magnitude;
        }
        rb.AddForce((initiator.thrower.transform.position - transform.position).normalized * force_magnitude);
    }

    
}
