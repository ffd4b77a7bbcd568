/*
 * Spawns the room's enemies on first entry, and then places one key and plays a jingle once every
 * spawned enemy is out of health while the player is inside. EnterRoom swaps the prefabs in
 * spawn_objects for live instances, which are what Update's health check reads.
 */
using UnityEngine;

public class Room25 : RoomBase
{
    public AudioClip item_jingle_sound_clip;
    bool has_spawned_key;

    [SerializeField]
    private GameObject key_prefab;

    void Update()
    {
        // The needs_to_spawn_enemies test keeps the health check away from prefabs until EnterRoom
        // has spawned them, and has_spawned_key limits the drop to one key.
        if (player_is_in_room && !needs_to_spawn_enemies && !has_spawned_key && AllSpawnedObjectsAreInactive())
        {
            // if the player is the room and we need to spawn the key, do it
            has_spawned_key = true;
            // The key sits 8 right and 7 up from the room origin, so a room at (32, 0) puts it at
            // (40, 7).
            Vector3 spawn_position = new Vector3(transform.position.x + 8, transform.position.y + 7, transform.position.z);
            Instantiate(key_prefab, spawn_position, Quaternion.identity);
            AudioSource.PlayClipAtPoint(item_jingle_sound_clip, Camera.main.transform.position);
        }
    }

    public override void EnterRoom(string door_name)
    {
        player_is_in_room = true;
        if (needs_to_spawn_enemies)
        {
            needs_to_spawn_enemies = false;
            // spawn all enemies
            for (int i = 0; i < spawn_objects.Length; i++)
            {
                Vector3 spawn_position = new Vector3(transform.position.x + spawn_x[i], transform.position.y + spawn_y[i], transform.position.z);
                spawn_objects[i] = Instantiate(spawn_objects[i], spawn_position, Quaternion.identity);
            }
        }

    }
}
