/*
 * Unlocks a door tagged "locked" when an object named Player or CustomPlayer bumps it while
 * holding at least one key. Start finds the player by name, trying CustomPlayer first, and takes
 * its Inventory, replacing any inspector value. Unlocking spends one key, clears the tag so it
 * can't happen twice, swaps the sprite and makes the collider a thin trigger.
 */
using UnityEngine;


public class DoorUnlocker : MonoBehaviour
{
    public Inventory inventory;
    public AudioClip door_unlock_sound_clip;
    public Sprite unlocked_sprite;

    // Start is called before the first frame update
    void Start()
    {
        GameObject player = GameObject.Find("CustomPlayer");
        if(player != null)
        {
            inventory = player.GetComponent<Inventory>();
        } else
        {
            player = GameObject.Find("Player");
            inventory = player.GetComponent<Inventory>();
        }
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (tag == "locked" && (collision.gameObject.name == "Player" || collision.gameObject.name == "CustomPlayer"))
        {
            // With zero keys nothing changes, and the door stays solid and locked.
            if (inventory.KeyCount >= 1)
            {
                inventory.KeyCount -= 1;
                tag = "Untagged";
                GetComponent<SpriteRenderer>().sprite = unlocked_sprite;
                // As a trigger, the collider no longer blocks movement but still reports overlaps.
                GetComponent<BoxCollider>().isTrigger = true;
                GetComponent<BoxCollider>().size = new Vector3(0.4f, 1, 1);
                AudioSource.PlayClipAtPoint(door_unlock_sound_clip, Camera.main.transform.position);
            }
        }
    }
}
