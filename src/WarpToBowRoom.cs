/*
 * Teleports the player and main camera between two areas behind a black-screen fade. Entering this
 * trigger runs MoveToBowRoom, and WarpFromBowRoom starts MoveFromBowRoom on this component, so
 * both directions share the black screen's SpriteRenderer, the player's controls and
 * transition_speed. Each warp stuns the player, fades the sprite's alpha up to 1, moves camera and
 * player while the screen is opaque, fades back to 0, then lifts the stun.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WarpToBowRoom : MonoBehaviour
{
	[SerializeField] private GameObject black_screen;
	[SerializeField] private GameObject player;

	public float transition_speed = 2.5f;

	private ArrowKeyMovement player_controls;
	private SpriteRenderer sr;

	private bool need_to_spawn_enemies = true;

	/// <summary>
	/// Starts the black screen fully transparent so it stays hidden until a warp fades it in.
	/// </summary>
	private void Start() {
		player_controls = player.GetComponent<ArrowKeyMovement>();
        sr = black_screen.GetComponent<SpriteRenderer>();
        Color c = sr.color;
        sr.color = new Color(c.r, c.g, c.b, 0f);
	}

	private void Update() {
		
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.tag == "player")
		{
			StartCoroutine(MoveToBowRoom(transition_speed));
			// The flag lets the parent's RoomBow.EnterRoom run only on the first entry; later
			// entries just warp.
			if (need_to_spawn_enemies) {
				need_to_spawn_enemies = false;
				transform.parent.GetComponent<RoomBow>().EnterRoom("no_door");
			}
		}
	}

	public IEnumerator MoveToBowRoom(float duration_sec) {
		player_controls.StunStart(new Vector2(0, 0));
		yield return StartCoroutine(FadeToBlack(transition_speed));
		Camera.main.transform.position = new Vector3(23.52f, 50.56f, Camera.main.transform.position.z); 
		player.transform.position = new Vector3(19, 53, player.transform.position.z); // move player (teleports)
		yield return StartCoroutine(FadeFromBlack(transition_speed));
		player_controls.StunStop();
	}

	public IEnumerator MoveFromBowRoom(float duration_sec) {
		player_controls.StunStart(new Vector2(0, 0));
		yield return StartCoroutine(FadeToBlack(transition_speed));
		// Moves the camera 11 units up from its current spot, unlike the fixed position used on
		// the way in.
		Camera.main.transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y + 11f, Camera.main.transform.position.z);
		player.transform.position = new Vector3(23, 60, player.transform.position.z); // move player (teleports)
		yield return StartCoroutine(FadeFromBlack(transition_speed));
		player_controls.StunStop();
	}

	// fade to black
	private IEnumerator FadeToBlack(float duration_sec){
		float initial_time = Time.time;
		float progress = (Time.time - initial_time) / duration_sec;
		Color base_color = sr.color;
		// Alpha rises linearly with elapsed time; with 2.5 seconds, 1.25 seconds in gives 0.5.
		while (progress < 1f){
			progress = (Time.time - initial_time) / duration_sec;
			sr.color = new Color(base_color.r, base_color.g, base_color.b, Mathf.Min(1f, progress));
			yield return null;
		}
		sr.color = new Color(base_color.r, base_color.g, base_color.b, 1f);
	}

	// fade from black
	private IEnumerator FadeFromBlack(float duration_sec){
		float initial_time = Time.time;
		float progress = (Time.time - initial_time) / duration_sec;
		Color base_color = sr.color;
		while (progress < 1f){
			progress = (Time.time - initial_time) / duration_sec;
			// Counts down from the starting alpha, normally 1 after FadeToBlack, so the screen
			// clears over the same duration.
			sr.color = new Color(base_color.r, base_color.g, base_color.b, Mathf.Max(0f, base_color.a - progress));
			yield return null;
		}
		sr.color = new Color(base_color.r, base_color.g, base_color.b, 0f);
	}
}
