using UnityEngine;

/// <summary>
/// Arena room: the east door is closed on entry and reopens once every spawned enemy is down.
/// </summary>
public class Room44 : RoomBase
{
    GameObject east_door;

    public Sprite door_blocked_sprite;
    public Sprite door_unblocked_sprite;

    private bool player_defeated_combat_arena;

    // Start is called before the first frame update
    void Start()
    {
        // Requires a child named exactly Tile_DOOR_EAST; Find returns null otherwise and this line
        // throws.
        east_door = transform.Find("Tile_DOOR_EAST").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs only after spawning and only once, so the door is not reopened every frame.
        if (player_is_in_room && !needs_to_spawn_enemies && !player_defeated_combat_arena && AllSpawnedObjectsAreInactive())
        {
            player_defeated_combat_arena = true;
            // open the door to the east (the door the player walked through)
            east_door.GetComponent<SpriteRenderer>().sprite = door_unblocked_sprite;
            // adjust physic properties of the door
            east_door.GetComponent<BoxCollider>().isTrigger = true;
            // make it so that the player does not clip with the new walls right away
            east_door.GetComponent<BoxCollider>().size = new Vector3(0.4f, 1f, 1f);

        }
    }

    public override void EnterRoom(string door_name)
    {
        player_is_in_room = true;
        // spawn all enemies
        if (needs_to_spawn_enemies)
        {
            needs_to_spawn_enemies = false;
            for (int i = 0; i < spawn_objects.Length; i++)
            {
                // Spawn offsets are relative to the room origin; spawn_x and spawn_y must match
                // spawn_objects in length.
                Vector3 spawn_position = new Vector3(transform.position.x + spawn_x[i], transform.position.y + spawn_y[i], transform.position.z);
                spawn_objects[i] = Instantiate(spawn_objects[i], spawn_position, Quaternion.identity);
            }

            // block off the door that the player just walked through
            east_door.GetComponent<SpriteRenderer>().sprite = door_blocked_sprite;
            // A solid collider turns the doorway into a wall until the arena is cleared.
            east_door.GetComponent<BoxCollider>().isTrigger = false;
            // make it so that the player does not clip with the new walls right away
            east_door.GetComponent<BoxCollider>().size = new Vector3(1f, 1f, 1f);
        }
    }
}
