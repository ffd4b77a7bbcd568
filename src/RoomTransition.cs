using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lives on the player; door triggers slide the player and camera one room over.
/// </summary>
public class RoomTransition : MonoBehaviour
{
    private Collider c;

    // control the speed of the transition
    public float camera_transition_time = 0.5f;
    public float player_transition_time = 0.5f;

    // say how much each the camera should move when passing through each room
    private static float camera_x_distance = 16f;
    /// <summary>
    /// One room is 16 by 11 units, so the camera moves exactly one room per door.
    /// </summary>
    private static float camera_y_distance = 11f;
    /// <summary>
    /// The player moves 4.6 units, enough to clear the door and reach the next room's matching
    /// door.
    /// </summary>
    private static float player_x_distance = 4.6f;
    private static float player_y_distance = 4.6f;

    private bool currently_in_transition;

    // dictionaries to make things easier
    private Dictionary<string, Vector2> doorToPlayerDisp = new Dictionary<string, Vector2>()
    {
        { "Tile_DOOR_EAST", new Vector2(player_x_distance, 0) },
        { "Tile_DOOR_WEST", new Vector2(-player_x_distance, 0) },
        { "Tile_DOOR_NORTH", new Vector2(0, player_y_distance) },
        { "Tile_DOOR_SOUTH", new Vector2(0, -player_y_distance) }
    };

    private Dictionary<string, Vector2> doorToCameraDisp = new Dictionary<string, Vector2>()
    {
        { "Tile_DOOR_EAST", new Vector2(camera_x_distance, 0) },
        { "Tile_DOOR_WEST", new Vector2(-camera_x_distance, 0) },
        { "Tile_DOOR_NORTH", new Vector2(0, camera_y_distance) },
        { "Tile_DOOR_SOUTH", new Vector2(0, -camera_y_distance) }
    };

    // Start is called before the first frame update
    void Start()
    {
        c = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        string door_name = other.name;
        // Only the four door names count; other triggers are ignored.
        if (!doorToCameraDisp.ContainsKey(door_name))
        {
            return;
        }

        // this section handles room transitions
        if (!currently_in_transition)
        {
            // if the player just walked through a door
            // move one room over
            // begin the coroutines that make it so all camera, player move
            StartCoroutine(WaitForPlayerToTransition(doorToPlayerDisp[door_name]));
            // Both coroutines run in parallel; with equal times they finish together.
            StartCoroutine(WaitForCameratoTransition(doorToCameraDisp[door_name]));

            // if the door belongs to a room
            if (other.gameObject.transform.parent.gameObject.GetComponent<RoomBase>() != null)
            {
                // at the same time we enter the room, exit the current one
                other.gameObject.transform.parent.gameObject.GetComponent<RoomBase>().ExitRoom(door_name);
            }

        }
        else
        {
            // the player reached the door of the new room, so enter it
            if (other.gameObject.transform.parent.gameObject.GetComponent<RoomBase>() != null)
            {
                // The second door touched during the slide belongs to the new room, so that room
                // is entered here.
                other.gameObject.transform.parent.gameObject.GetComponent<RoomBase>().EnterRoom(door_name);
            }
        }
    }

    IEnumerator WaitForPlayerToTransition(Vector2 disp)
    {
        // Set before any yield so a door hit mid-slide is treated as the entry door, not a new
        // transition.
        currently_in_transition = true;
        // Making the player a trigger lets it pass through door colliders during the slide.
        c.isTrigger = true;
        Transform player = transform;
        Vector3 init_pos = transform.position;
        Vector3 final_pos = init_pos + (Vector3) disp;
        yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(player, init_pos, final_pos, player_transition_time));
        // Restored only after the move completes, ready for the next door.
        currently_in_transition = false;
        c.isTrigger = false;

    }

    IEnumerator WaitForCameratoTransition(Vector2 disp)
    {
        Transform camera = Camera.main.transform;
        Vector3 init_pos = camera.position;
        Vector3 final_pos = camera.position + (Vector3) disp;
        yield return StartCoroutine(CoroutineUtilities.MoveObjectOverTime(camera, init_pos, final_pos, camera_transition_time));
    }
}
