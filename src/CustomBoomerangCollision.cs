/*
 * Removes the boomerang through its BoomerangDestroyer when it touches its thrower, but only if it
 * is flagged returning or more than 0.2 s have passed since Start. This ignores the overlap with
 * the thrower at launch.
 */
using UnityEngine;

public class CustomBoomerangCollision : MonoBehaviour
{
	private ProjectileInitiator initiator;
	public string target_tag = "enemy";
	private BoomerangDestroyer destroyer;
	private CustomBoomerangFlyer flyer;
	private Rigidbody rb;
	private float time;
	// Start is called before the first frame update
	void Start()
	{
		flyer = GetComponent<CustomBoomerangFlyer>();
		initiator = GetComponent<ProjectileInitiator>();
		rb = GetComponent<Rigidbody>();
		destroyer = GetComponent<BoomerangDestroyer>();
		time = Time.time;
	}

	private void MoveBack() {
		rb.velocity = (initiator.thrower.transform.position - transform.position).normalized * rb.velocity.magnitude;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject == initiator.thrower) {
			// For example, a touch at 0.1 s with returning false is ignored, and a touch at 0.3 s
			// removes the boomerang.
			if (flyer.returning || (Time.time - time > 0.2f)) {
				destroyer.Destroy();
			}
		}
	}
}
