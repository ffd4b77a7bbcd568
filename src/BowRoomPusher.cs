/*
 * Holds a push_factor and caches the ArrowKeyMovement of the player set in the Inspector; its
 * trigger stay and exit handlers have empty bodies.
 */
using UnityEngine;

public class BowRoomPusher : MonoBehaviour
{
    [SerializeField] private GameObject player;

    private ArrowKeyMovement player_controls;

    public float push_factor = 1f;

    void Start()
    {
        player_controls = player.GetComponent<ArrowKeyMovement>();
    }

    void OnTriggerStay(Collider other)
    {
    }

    void OnTriggerExit(Collider other)
    {
    }
}
