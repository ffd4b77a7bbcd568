using UnityEngine;

/// <summary>
/// The key rides on the first spawned enemy and becomes collectible only when that enemy is
/// destroyed.
/// </summary>
public class Room30 : RoomBase
{
    GameObject key;

    [SerializeField]
    private GameObject key_prefab;

    private bool stalfos_key_carrier_has_died;

    void Update()
    {
        // Until EnterRoom has spawned, key is null, but player_is_in_room is also set there first,
        // so key exists by the time this runs.
        if (player_is_in_room && !stalfos_key_carrier_has_died)
        {
            // if the stalfos carrying the key is gone,
            // then give the player the region key
            if (spawn_objects[0] == null)
            {
                // A destroyed object compares equal to null in Unity, which is how the carrier's
                // death is detected.
                stalfos_key_carrier_has_died = true;
                // make the key collectible where
                // the stalfos was
                key.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                // if the stalfos is still alive
                // keep the key in its position
                key.transform.position = spawn_objects[0].transform.position;
            }
        }
    }

    public override void EnterRoom(string door_name)
    {
        player_is_in_room = true;
        if (needs_to_spawn_enemies)
        {
            needs_to_spawn_enemies = false;

            for (int i = 0; i < spawn_objects.Length; i++)
            {
                Vector3 spawn_position = new Vector3(transform.position.x + spawn_x[i], transform.position.y + spawn_y[i], transform.position.z);
                spawn_objects[i] = Instantiate(spawn_objects[i], spawn_position, Quaternion.identity);
            }

            // spawn the key in the position of the stalfos
            key = Instantiate(key_prefab, spawn_objects[0].transform.position, Quaternion.identity);
            // The collider is off so the player cannot pick the key up while the carrier still
            // holds it.
            key.GetComponent<BoxCollider>().enabled = false;
        }


    }
}
