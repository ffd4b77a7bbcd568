/*
 * Runs an enemy's death in one coroutine step. It plays the destroy clip, drops a copy of the
 * scene object "KeyPrefab", spawns and starts a "DeathAnim" clone at its position, and removes the
 * enemy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomStalfosDestroyer : MonoBehaviour, IDestroyable
{
	public AudioClip enemy_destroy_sound_clip;
	private GameObject key;

	// Start is called before the first frame update
	void Start()
	{
		key = GameObject.Find("KeyPrefab");
	}

	public IEnumerator Destroy()
	{
		// add enemy destroy sound clip
		AudioSource.PlayClipAtPoint(enemy_destroy_sound_clip, Camera.main.transform.position);
		Instantiate(key, transform.position, Quaternion.identity);
		GameObject deathAnimPrefab = GameObject.Find("DeathAnim");
		GameObject deathAnimInst = Instantiate(deathAnimPrefab, transform.position, Quaternion.identity);
		DeathAnimator deathAnimator = deathAnimInst.GetComponent<DeathAnimator>();
		deathAnimator.Die();
		Destroy(gameObject);
		yield break;
	}

}
