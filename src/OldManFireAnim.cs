/*
 * Starts one coroutine on the sprite renderer with anim_speed as interval.
 */
using UnityEngine;

public class OldManFireAnim : MonoBehaviour {
	public float anim_speed = 0.1F;

	void Start () {
		StartCoroutine(CoroutineUtilities.FlipSpriteEveryInterval(GetComponent<SpriteRenderer>(), anim_speed));
	}
}
