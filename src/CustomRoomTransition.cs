/*
 * Moves the player and camera into the next room when the player touches an object named one of
 * the four Tile_DOOR_ names. It recalls the boomerang, slides the player 4.6 units and the camera
 * 16 or 11 units in that direction over 0.5 s each, and calls ExitRoom on the door's parent
 * RoomBase. A door touched while the player slide is running gets EnterRoom instead. The same
 * object must carry CustomBooerangThrower.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CustomRoomTransition : MonoBehaviour
{
    private Collider c;

    public float camera_transition_time;
    public float player_transition_time;
    private bool currently_in_transition;
    private static float camera_x_distance = 16.0f;
    private static float camera_y_distance = 11.0f;
    private static float player_x_distance = 4.6f;
    private static float player_y_distance = 4.6f;

    private Dictionary<string, Vector2> doorToPlayerDisp;
	private Dictionary<string, Vector2> doorToCameraDisp;
    /// <summary>
    /// Serialized inspector values replace these 0.5 s defaults after construction.
    /// </summary>
    public CustomRoomTransition()
    {
	    camera_transition_time = 0.5f;
	    player_transition_time = 0.5f;
	    doorToPlayerDisp = new Dictionary<string, Vector2>() {
		    {"Tile_DOOR_EAST", new Vector2(player_x_distance, 0)},
		    {"Tile_DOOR_WEST", new Vector2(-player_x_distance, 0)},
		    {"Tile_DOOR_NORTH", new Vector2(0, player_y_distance)},
		    {"Tile_DOOR_SOUTH", new Vector2(0, -player_y_distance)}
	    };
	    doorToCameraDisp = new Dictionary<string, Vector2> {
		    {"Tile_DOOR_EAST", new Vector2(camera_x_distance, 0)},
		    {"Tile_DOOR_WEST", new Vector2(-camera_x_distance, 0)},
		    {"Tile_DOOR_NORTH", new Vector2(0, camera_y_distance)},
		    {"Tile_DOOR_SOUTH", new Vector2(0, -camera_y_distance)}
	    };
    }
    // Start is called before the first frame update
    void Start()
    {
        c = GetComponent<Collider>();
    }

    private void OnTriggerEnter(Collider other)
    {
        string door_name = other.name;
        // Doors are matched by exact object name, and any other trigger is ignored.
        if (!doorToCameraDisp.ContainsKey(door_name)) {
	        return;
        }

        if (!currently_in_transition)
        {
	        GetComponent<CustomBooerangThrower>().RetrieveBoomerang();
	        // The player and camera moves run in parallel. Only the player coroutine sets and
	        // clears currently_in_transition.
	        StartCoroutine(WaitForPlayerToTransition(doorToPlayerDisp[door_name]));
	        StartCoroutine(WaitForCameratoTransition(doorToCameraDisp[door_name]));
	        // The door must have a parent transform, or this line throws.
	        if (other.gameObject.transform.parent.gameObject.GetComponent<RoomBase>() != null) {
		        other.gameObject.transform.parent.gameObject.GetComponent<RoomBase>().ExitRoom(door_name);
	        }
        }
        else {
	        if (other.gameObject.transform.parent.gameObject.GetComponent<RoomBase>() != null) {
		        other.gameObject.transform.parent.gameObject.GetComponent<RoomBase>().EnterRoom(door_name);
	        }
        }
    }

    IEnumerator WaitForPlayerToTransition(Vector2 disp)
    {
	    currently_in_transition = true;
	    // A trigger collider gets no physical contacts, so walls cannot stop the scripted slide;
	    // the collider turns solid again once the move finishes.
	    c.isTrigger = true;
	    var startPosition = transform.position;
	    var endPosition = startPosition + (Vector3)disp;
	    yield return CoroutineUtilities.MoveObjectOverTime(transform, startPosition, endPosition, player_transition_time);
	    currently_in_transition = false;
	    c.isTrigger = false;
    }

    IEnumerator WaitForCameratoTransition(Vector2 disp)
    {
	    var startPosition = Camera.main.transform.position;
	    // Casting disp adds a zero z, so the camera keeps its depth.
	    var endPosition = startPosition + (Vector3)disp;
	    yield return CoroutineUtilities.MoveObjectOverTime(Camera.main.transform, startPosition, endPosition, camera_transition_time);
    }
}
