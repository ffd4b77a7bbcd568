using UnityEngine;

public class Room22 : RoomBase {
	public AudioClip item_jingle_sound_clip;

	private bool has_spawned_key = false;
	//Key
	[SerializeField]
	private GameObject key_prefab;

	void Update() {
		//Spawn key when all enemies are killed
		if (player_is_in_room && !needs_to_spawn_enemies && !has_spawned_key && AllSpawnedObjectsAreInactive()) {
			has_spawned_key = true;
			// The key appears 8 units right and 7 up from the room origin.
			Vector3 spawn_position = new Vector3(transform.position.x + 8f, transform.position.y + 7f, transform.position.z);
			Instantiate(key_prefab, spawn_position, Quaternion.identity);
			AudioSource.PlayClipAtPoint(item_jingle_sound_clip, Camera.main.transform.position);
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
		}
	}
}
