using UnityEngine;

public class Room24 : RoomBase {
	[SerializeField]
	private GameObject key_prefab;

	private GameObject key;
	private bool stalfos_key_carrier_has_died = false;

	void Update() {
		if (player_is_in_room && !stalfos_key_carrier_has_died) {
			//If the stalfos with the key has died, enable the key collider so the player can grab it
			if (spawn_objects[0] == null) { //If the stalfos was killed
				stalfos_key_carrier_has_died = true;
				key.GetComponent<BoxCollider>().enabled = true;
			} else { //Otherwise update the position of the key to stay with the stalfos
				// The key follows the first spawned enemy until it is destroyed.
				key.transform.position = spawn_objects[0].transform.position;
			}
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

			//Spawn key
			key = Instantiate(key_prefab, spawn_objects[0].transform.position, Quaternion.identity);
			// The collider starts off so the key cannot be picked up while carried.
			key.GetComponent<BoxCollider>().enabled = false;
		}
	}
}
