/*
 * When an object tagged "player" enters, this starts room 6 and destroys the trigger so that
 * EnterRoom6 runs only once.
 */
using UnityEngine;

public class Room6Trigger : MonoBehaviour
{
    private Room6Logic room6Logic;

    void Start() 
    {
        GameObject room6 = GameObject.Find("Room6");
        room6Logic = room6.GetComponent<Room6Logic>();
    }
    
    void OnTriggerEnter(Collider other) {
        if (other.tag == "player") {
            room6Logic.EnterRoom6();
            Destroy(gameObject);
        }
    }
}
