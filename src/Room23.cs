using UnityEngine;

public class Room23 : RoomBase {
	override public void EnterRoom(string door_name) {
		// Spawns once, on first entry; the room does not record that the player is inside.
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
