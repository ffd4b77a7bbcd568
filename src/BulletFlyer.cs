/*
 * Each frame, steers a rigidbody toward the scene object "CustomPlayer" while keeping its current
 * speed, blending aim and current heading by distance.
 */
using UnityEngine;

public class BulletFlyer : MonoBehaviour
{
    private Rigidbody rb;
    private GameObject customPlayer;
    public bool pursuit = true;
    public float distanceNear = 2.0f;
    public float distanceFar = 5.0f;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        customPlayer = GameObject.Find("CustomPlayer");
    }

    // Update is called once per frame
    void Update()
    {
	    float magnitude = rb.velocity.magnitude;
	    Vector3 direction = rb.velocity.normalized;
	    Vector3 playerDirection = (customPlayer.transform.position - transform.position).normalized;
	    float distance = (customPlayer.transform.position - transform.position).magnitude;
	    // Mathf.Lerp clamps t = (distance - 2)/(5 - 2). At 2 units or closer the bullet aims
	    // straight at the player, at 5 or more it keeps its heading, and at 3.5, t = 0.5 takes
	    // half of each. z is dropped and the result is not renormalized, so speed dips when the
	    // two directions differ.
	    Vector3 combined = new Vector3(Mathf.Lerp(playerDirection.x, direction.x, (distance - distanceNear)/(distanceFar - distanceNear)), 
		    Mathf.Lerp(playerDirection.y, direction.y, (distance - distanceNear)/(distanceFar - distanceNear)), 0);
	    rb.velocity = combined * magnitude;
    }
}
