using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves one unit once the player has pushed in the same direction for block_push_delay seconds,
/// and only once.
/// </summary>
public class PushableBlock : MonoBehaviour {
	public float block_push_delay = 1.5f; //In seconds
	public float block_move_duration = 1.0f;

	public bool can_be_pushed_north = false;
	public bool can_be_pushed_east = false;
	public bool can_be_pushed_south = false;
	public bool can_be_pushed_west = false;
	
	public AudioClip block_push_start_sound_clip;
	public AudioClip block_push_end_sound_clip;
	public bool play_block_end_sound_clip = false;

	public bool block_already_pushed = false;
	private bool object_currently_pushing_on_block = false;
	private float current_duration_of_push = 0f;
	private float starting_player_h_axis;
	private float starting_player_v_axis;

	void Start () {
		
	}
	
	void Update () {
		
	}

	void OnCollisionStay(Collision collision) {
		// Matches the player by object name, so the player object must be named exactly Player.
		if ((!block_already_pushed) && (collision.gameObject.name == "Player")) { //The player collided with this block and it hasn't been pushed yet
			if (object_currently_pushing_on_block) {
				//Object is already pushing on block, now we need to check how to continue
				if (Input.GetAxisRaw("Horizontal") == 0 && Input.GetAxisRaw("Vertical") == 0) { //Player lifted off pushing off the block, so reset the push
					object_currently_pushing_on_block = false;
					current_duration_of_push = 0f;
				} else if (starting_player_h_axis == Input.GetAxisRaw("Horizontal") && starting_player_v_axis == Input.GetAxisRaw("Vertical")) { //if overall the axis is equal to the original axis use the time
					// Example: at 60 frames per second, about 90 frames of steady pushing reach
					// the default 1.5 second delay.
					current_duration_of_push += Time.deltaTime; //Add time between frames to the duration
					if (current_duration_of_push >= block_push_delay) {
						current_duration_of_push = 0f;
						// Clearing the flag makes the next contact frame record a fresh starting
						// direction.
						object_currently_pushing_on_block = false;
						StartCoroutine(PushBlockInDirection());
					}
				} else { //if the axis is not the same then start counting duration over again
					starting_player_h_axis = Input.GetAxisRaw("Horizontal");
					starting_player_v_axis = Input.GetAxisRaw("Vertical");
					current_duration_of_push = 0f;
				}
			} else {
				//Object is not already pushing on the block, check if pushing now and update count
				if (Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0) {
					object_currently_pushing_on_block = true;
					starting_player_h_axis = Input.GetAxisRaw("Horizontal");
					starting_player_v_axis = Input.GetAxisRaw("Vertical");
					current_duration_of_push = 0f;
				}
			}

		}
	}

	void OnCollisionExit(Collision collision) {
		if ((!block_already_pushed) && (collision.gameObject.name == "Player")) { //The player stopped colliding with this block and it hasn't been pushed yet
			object_currently_pushing_on_block = false; //No longer pushing on block
		}
	}

	private IEnumerator PushBlockInDirection() {
		// Only exact axis values of 1 or -1 match, so GetAxisRaw digital input is expected. If the
		// pushed direction is not allowed, nothing moves and block_already_pushed stays false, so
		// the player can try again.
		if (can_be_pushed_east && starting_player_h_axis == 1) {
			// Set before the move so no second push starts while the block slides.
			block_already_pushed = true;
			AudioSource.PlayClipAtPoint(block_push_start_sound_clip, Camera.main.transform.position);
			Vector3 start_pos = transform.position;
			Vector3 dest = new Vector3(transform.position.x+1, transform.position.y, transform.position.z);

			yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, start_pos, dest, block_move_duration));	
			if (play_block_end_sound_clip == true) {
				AudioSource.PlayClipAtPoint(block_push_end_sound_clip, Camera.main.transform.position);
			}
		} else if (can_be_pushed_west && starting_player_h_axis == -1) {
			block_already_pushed = true;
			AudioSource.PlayClipAtPoint(block_push_start_sound_clip, Camera.main.transform.position);
			Vector3 start_pos = transform.position;
			Vector3 dest = new Vector3(transform.position.x-1, transform.position.y, transform.position.z);
			yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, start_pos, dest, block_move_duration));		
			if (play_block_end_sound_clip == true) {
				AudioSource.PlayClipAtPoint(block_push_end_sound_clip, Camera.main.transform.position);
			}
		} else if (can_be_pushed_north && starting_player_v_axis == 1) {
			block_already_pushed = true;
			AudioSource.PlayClipAtPoint(block_push_start_sound_clip, Camera.main.transform.position);
			Vector3 start_pos = transform.position;
			Vector3 dest = new Vector3(transform.position.x, transform.position.y+1, transform.position.z);
			yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, start_pos, dest, block_move_duration));
			if (play_block_end_sound_clip == true) {
				AudioSource.PlayClipAtPoint(block_push_end_sound_clip, Camera.main.transform.position);
			}
		} else if (can_be_pushed_south && starting_player_v_axis == -1) {
			block_already_pushed = true;
			AudioSource.PlayClipAtPoint(block_push_start_sound_clip, Camera.main.transform.position);
			Vector3 start_pos = transform.position;
			Vector3 dest = new Vector3(transform.position.x, transform.position.y-1, transform.position.z);
			yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(transform, start_pos, dest, block_move_duration));	
			if (play_block_end_sound_clip == true) {
				AudioSource.PlayClipAtPoint(block_push_end_sound_clip, Camera.main.transform.position);
			}
		}
	}
}
