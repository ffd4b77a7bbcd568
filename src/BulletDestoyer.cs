/*
 * Removes a bullet when it touches an object tagged "player", or when its shooter is gone after
 * Countdown was called; both paths spawn a 0.2-scaled clone of the scene object "Explosion".
 * Countdown also removes the bullet silently after 10 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletDestoyer : MonoBehaviour
{
	private GameObject explosionPrefab;
	public GameObject shooter;
	private bool countdown = false;

	// Start is called before the first frame update
	void Start()
	{
		explosionPrefab = GameObject.Find("Explosion");
	}

	public void Countdown() {
		countdown = true;
		StartCoroutine(LateDestroy());
	}
	
	public void Destroy() {
		GameObject explosionInst = Instantiate(explosionPrefab, transform.position, Quaternion.identity);
		explosionInst.transform.localScale = new Vector3(0.2f, 0.2f, 1.0f);
		ExplosionController controller = explosionInst.GetComponent<ExplosionController>();
		controller.Explode();
		Destroy(gameObject);
	}
	
	// Update is called once per frame
	void Update()
	{
		// Unity's bool conversion is false once the shooter is destroyed, so the bullet explodes
		// on the next frame.
		if (countdown && !shooter) {
			Destroy();
		}
	}

	IEnumerator LateDestroy() {
		yield return new WaitForSeconds(10f);
		Destroy(gameObject);
	}

	private void OnTriggerEnter(Collider other) {
		if (other.tag == "player") {
			Debug.Log("Player trigger");
			Destroy();
		}
	}
}
