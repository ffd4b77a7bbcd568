/*
 * Runs an enemy's death as a one-step IDestroyable coroutine. At its first child's position it
 * spawns a 2x clone of "Explosion", raises Destroyed, plays one of four clips at random, removes
 * itself and spawns a copy of the scene object "CustomTriforce".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

public class CustomAquaDestroyer : MonoBehaviour, IDestroyable
{
	public event System.Action Destroyed;

	public AudioClip explosion1;
	public AudioClip explosion2;
	public AudioClip explosion3;
	public AudioClip explosion4;
	private GameObject triforcePrefab;

	// Start is called before the first frame update
	void Start()
	{
		triforcePrefab = GameObject.Find("CustomTriforce");
	}

	public IEnumerator Destroy()
	{
		Debug.Log("Aqua Destroyer called");
		GameObject explosionPrefab = GameObject.Find("Explosion");
		GameObject center = transform.GetChild(0).gameObject;
		GameObject explosionInst = Instantiate(explosionPrefab, center.transform.position, Quaternion.identity);
		explosionInst.transform.localScale = new Vector3(2f, 2f, 2f);
		ExplosionController controller = explosionInst.GetComponent<ExplosionController>();
		controller.Explode();
		// The event is invoked directly, so with no subscriber this throws and the sound, removal
		// and drop never happen.
		Destroyed();
		
		// Add explosion sound
		List<AudioClip> explosions = new List<AudioClip>();
		explosions.Add(explosion1);
		explosions.Add(explosion2);
		explosions.Add(explosion3);
		explosions.Add(explosion4);
		// The integer overload excludes the upper bound, giving index 0 to 3, one for each clip.
		int explodeIndex = Random.Range(0, 4);
		AudioSource.PlayClipAtPoint(explosions[explodeIndex], Camera.main.transform.position);
		
		Destroy(gameObject);
		// Unity defers Destroy until the end of the frame, so center's position is still readable
		// here.
		Instantiate(triforcePrefab, center.transform.position, Quaternion.identity);
		yield break;
	}

}
