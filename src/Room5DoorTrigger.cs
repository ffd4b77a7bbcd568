using UnityEngine;

/// <summary>
/// Starts the Room5 sequence whenever an object tagged player enters this trigger.
/// </summary>
public class Room5DoorTrigger : MonoBehaviour
{
    private Room5Logic room5Logic;

    void Start() 
    {
        GameObject room5 = GameObject.Find("Room5");
        room5Logic = room5.GetComponent<Room5Logic>();
    }
    
    void OnTriggerEnter(Collider other) {
        // This object is not destroyed here, so entering again calls EnterRoom5 again, which
        // returns once the room has been entered.
        if (other.tag == "player") {
            room5Logic.EnterRoom5();
        }
    }
}
