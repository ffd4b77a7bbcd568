/*
 * Each frame, pulls the boomerang toward its thrower with a force that grows with distance. It
 * uses the wild or stable coefficients and drag according to the player's
 * CustomBooerangThrower.wild_mode. Retrieve, also bound to R, replaces this with a fixed-speed
 * velocity aimed at the thrower; nothing here clears retrieving.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class CustomBoomerangFlyer : MonoBehaviour
{
    private Rigidbody rb;
    private ProjectileInitiator initiator;
    public float wild_constant_force = 2f;
    public float wild_linear_force = 4f;
    public float wild_quadratic_force = 1f;
    public float stable_constant_force = 1f;
    public float stable_linear_force = 2f;
    public float stable_quadratic_force = 2f;
    public float stable_drag = 0.1f;
    public float wild_drag = 0.5f;
    public float retrieve_speed = 30f;
    private float time;
    public bool returning = false;
    private bool retrieving = false;
    private CustomBooerangThrower customBooerangThrower;

    // Start is called before the first frame update
    void Start()
    {
	    rb = GetComponent<Rigidbody>();
	    initiator = GetComponent<ProjectileInitiator>();
	    time = Time.time;
	    GameObject customPlayer = GameObject.Find("CustomPlayer");
	    customBooerangThrower = customPlayer.GetComponent<CustomBooerangThrower>();
    }

    public void Retrieve() {
	    retrieving = true;
    }

    // Update is called once per frame
    void Update()
    {
	    // Every live boomerang polls R itself, so it can be recalled without going through
	    // RetrieveBoomerang.
	    if (Input.GetKeyDown(KeyCode.R)) {
		    Retrieve();
	    }
	    // Without a thrower, no force is applied and the boomerang keeps its velocity and drag.
	    if (initiator.thrower == null) {
		    return;
	    }
	    if (retrieving) {
		    // Setting velocity directly overrides forces and drag, so the recall speed stays at
		    // retrieve_speed.
		    rb.velocity = retrieve_speed * (initiator.thrower.transform.position - transform.position).normalized;
	    }
	    else {
		    float distance = (initiator.thrower.transform.position - transform.position).magnitude;
		    Vector3 force_direction = (initiator.thrower.transform.position - transform.position).normalized;
		    if (customBooerangThrower.wild_mode) {
			    rb.drag = wild_drag;
			    // The force magnitude is a·d² + b·d + c. With the defaults at d = 1, wild gives
			    // 1+4+2 = 7 and stable gives 2+2+1 = 5. At d = 3, wild gives 9+12+2 = 23 and
			    // stable gives 18+6+1 = 25.
			    rb.AddForce(force_direction * (wild_quadratic_force * distance * distance + wild_linear_force * distance + wild_constant_force));
		    }
		    else {
			    rb.drag = stable_drag;
			    rb.AddForce(force_direction * (stable_quadratic_force * distance * distance + stable_linear_force * distance + stable_constant_force));
		    }
	    }
    }
}
