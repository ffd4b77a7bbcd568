using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared room state; subclasses override EnterRoom to spawn enemies or play effects.
/// </summary>
public class RoomBase : MonoBehaviour
{
    // use these guys to link the direction of the exit door
    // to the direction that the player enters a new room
    public static Dictionary<string, string> doorToDirectionEnter = new Dictionary<string, string>()
    {
        { "Tile_DOOR_EAST", "west" },
        { "Tile_DOOR_WEST", "east" },
        { "Tile_DOOR_NORTH", "south" },
        { "Tile_DOOR_SOUTH", "north" }
    };
    /// <summary>
    /// Maps an exit door to the direction of travel, while doorToDirectionEnter gives the side the
    /// player arrives on.
    /// </summary>
    public static Dictionary<string, string> doorToDirectionExit = new Dictionary<string, string>()
    {
        { "Tile_DOOR_EAST", "east" },
        { "Tile_DOOR_WEST", "west" },
        { "Tile_DOOR_NORTH", "north" },
        { "Tile_DOOR_SOUTH", "south" }
    };

    // these guys tell us which objects to spawn when the player enters a room
    public GameObject[] spawn_objects;
    public float[] spawn_x;
    public float[] spawn_y;

    /// <summary>
    /// Starts true and is cleared on first entry so each room spawns only once.
    /// </summary>
    public bool needs_to_spawn_enemies = true;
    public bool player_has_entered_room;
    public bool player_is_in_room;
    public bool lock__doors_when_enemies_active;
    public bool enemies_active;

    public virtual void EnterRoom(string door_name)
    {
        player_is_in_room = true;
    }

    public virtual void ExitRoom(string door_name)
    {
        player_is_in_room = false;
    }

    /// <summary>
    /// True when every entry is destroyed, has no HealthManager, or has health at or below zero; an
    /// empty array gives true.
    /// </summary>
    public bool AllSpawnedObjectsAreInactive()
    {
        foreach (GameObject obj in spawn_objects)
        {
            if (obj == null)
            {
                continue;
            }
            HealthManager health_manager = obj.GetComponent<HealthManager>();
            if (health_manager == null)
            {
                continue;
            }
            if (health_manager.health > 0)
            {
                // then this object is still alive and we need to stay locked!
                return false;
            }
        }
        // if we get here, everything must be inactive
        return true;
    }
}
