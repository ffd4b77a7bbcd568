/*
 * Locks the player in a combat room. The first entry spawns the enemies and closes the east door,
 * and once every spawned object is inactive, Update reopens it with a sound. Door state is set
 * through the door child's sprite and BoxCollider.
 */
using UnityEngine;

public class Room12 : RoomBase {
	public Sprite door_blocked_sprite;
	public Sprite door_unblocked_sprite;
	public AudioClip door_block_sound_clip;
	public AudioClip door_unblock_sound_clip;

	private GameObject north_door;
	private GameObject east_door;
	private bool player_defeated_combat_arena = false;

	void Start() {
		// The door children are looked up by exact name; if a child is missing, the gameObject
		// access here throws.
		east_door = transform.Find("Tile_DOOR_EAST").gameObject;
		north_door = transform.Find("Tile_DOOR_NORTH").gameObject;
	}

	void Update() {
		if (player_is_in_room && !needs_to_spawn_enemies && !player_defeated_combat_arena && AllSpawnedObjectsAreInactive()) {
			player_defeated_combat_arena = true;
			//Make the door to the east able to be passed through
			east_door.GetComponent<SpriteRenderer>().sprite = door_unblocked_sprite;
			// Switching to a trigger and narrowing the width to 0.4 makes the doorway passable;
			// the blocked state in EnterRoom reverses both.
			east_door.GetComponent<BoxCollider>().isTrigger = true;
			east_door.GetComponent<BoxCollider>().size = new Vector3(0.4f, 1.0f, 1.0f);

			AudioSource.PlayClipAtPoint(door_unblock_sound_clip, Camera.main.transform.position);
		}
	}

	override public void EnterRoom(string door_name) {
		player_is_in_room = true;
		if (this.needs_to_spawn_enemies) {
			this.needs_to_spawn_enemies = false;
			//spawn all objects in the spawn_objects list into the game, replacing each entry with its instance
			for (int i = 0; i < spawn_objects.Length; i++) {
				Vector3 spawn_position = new Vector3(transform.position.x + spawn_x[i], transform.position.y + spawn_y[i], transform.position.z);
				spawn_objects[i] = Instantiate(spawn_objects[i], spawn_position, Quaternion.identity);
			}

			//make the east door be blocked now
			east_door.GetComponent<SpriteRenderer>().sprite = door_blocked_sprite;
			// A solid, full-size collider makes the closed door act as a wall.
			east_door.GetComponent<BoxCollider>().isTrigger = false;
			east_door.GetComponent<BoxCollider>().size = new Vector3(1.0f, 1.0f, 1.0f);
			
			AudioSource.PlayClipAtPoint(door_block_sound_clip, Camera.main.transform.position);
		}
	}
}
