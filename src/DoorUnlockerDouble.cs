/*
 * Unlocks a two-part door when an object tagged "player" collides with it and the
 * inspector-assigned Inventory holds a key. It spends one key, clears the "locked" tag, swaps both
 * halves' sprites and makes this BoxCollider a trigger.
 */
using UnityEngine;

public class DoorUnlockerDouble : MonoBehaviour
{
    public Inventory inventory;
    public AudioClip door_unlock_sound_clip;
    public GameObject LeftDoor;
    public GameObject RightDoor;

    public Sprite left_unlocked_sprite;
    public Sprite right_unlocked_sprite;
    // Start is called before the first frame update
    void Start()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (tag == "locked" && collision.gameObject.tag == "player")
        {
            if (inventory.KeyCount >= 1)
            {
                inventory.KeyCount -= 1;
                tag = "Untagged";

                LeftDoor.GetComponent<SpriteRenderer>().sprite = left_unlocked_sprite;
                RightDoor.GetComponent<SpriteRenderer>().sprite = right_unlocked_sprite;

                GetComponent<BoxCollider>().isTrigger = true;
                // The collider is thinned on y rather than x, unlike the single door.
                GetComponent<BoxCollider>().size = new Vector3(1, 0.4f, 1);
                AudioSource.PlayClipAtPoint(door_unlock_sound_clip, Camera.main.transform.position);
            }
        }
    }

}
