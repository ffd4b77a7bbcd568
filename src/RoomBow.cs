/*
 * Spawns the room's enemies at offsets from its position on first entry only; unlike the base
 * EnterRoom, it leaves player_is_in_room unchanged.
 */
using UnityEngine;

public class RoomBow : RoomBase
{
    public override void EnterRoom(string door_name)
    {
        if (needs_to_spawn_enemies)
        {
            needs_to_spawn_enemies = false;
            // spawn all enemies
            for (int i = 0; i < spawn_objects.Length; i++)
            {
                Vector3 spawn_position = new Vector3(transform.position.x + spawn_x[i], transform.position.y + spawn_y[i], transform.position.z);
                // Each prefab slot is replaced by its instance.
                spawn_objects[i] = Instantiate(spawn_objects[i], spawn_position, Quaternion.identity);
            }
        }

    }
}
