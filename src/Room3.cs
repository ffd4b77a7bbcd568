/*
 * Each frame until the room is cleared, this counts the boomerang targets whose is_hit is set.
 * Once every target is hit, it latches all_targets_hit and, 0.5 s later, plays a sound and
 * destroys the walls tagged room_3_special_wall. It also watches the player's
 * Inventory.boomerang_thrown. Each time a throw ends, if targets_hit_in_a_row is set and the room
 * is not yet cleared, every target returns to idle, so all of them must be hit within one throw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room3 : MonoBehaviour
{
    public AudioClip all_targets_hit_sound_clip;
    
    public GameObject[] boomerang_targets;
    public bool targets_hit_in_a_row;

    public int num_targets_hit;
    public bool all_targets_hit;

    public bool boomerang_currently_thrown;
    private Inventory player;

    void Start() 
    {
        // The object CustomPlayer is looked up first and Player is used as a fallback. The ?.
        // operator prevents an exception when CustomPlayer is absent.
        player = GameObject.Find("CustomPlayer")?.GetComponent<Inventory>();
        if (player == null)
        {
            player = GameObject.Find("Player").GetComponent<Inventory>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The latch ensures RoomCleared starts only once.
        if (!all_targets_hit)
        {
            num_targets_hit = CheckTargetsHit();
            // Because the check uses >=, an empty target array clears the room on the first frame.
            if (num_targets_hit >= boomerang_targets.Length)
            {
                all_targets_hit = true;
                StartCoroutine(RoomCleared());
            }
        }
        UpdateBoomerangState();
    }

    IEnumerator RoomCleared()
    {
        yield return new WaitForSeconds(0.5f);
        AudioSource.PlayClipAtPoint(all_targets_hit_sound_clip, Camera.main.transform.position);

        GameObject[] room_3_walls = GameObject.FindGameObjectsWithTag("room_3_special_wall");
        foreach (GameObject wall in room_3_walls)
        {
            Destroy(wall);
        }
    }

    void UpdateBoomerangState()
    {
        // This is edge detection on boomerang_thrown: going from false to true marks a throw, and
        // going from true back to false triggers exactly one reset per throw.
        if (!boomerang_currently_thrown)
        {
            if (player.boomerang_thrown)
            {
                boomerang_currently_thrown = true;
            }
        }
        else
        {
            if (player.boomerang_thrown == false)
            {
                boomerang_currently_thrown = false;
                ResetAllTargets();
            }
        }
    }

    int CheckTargetsHit()
    {
        int num_targets_hit = 0;
        foreach (GameObject obj in boomerang_targets)
        {
            BoomerangTarget boomerang_target = obj.GetComponent<BoomerangTarget>();
            if (boomerang_target.is_hit)
            {
                num_targets_hit += 1;
            }
        }
        return num_targets_hit;
    }

    void ResetAllTargets()
    {
        // Targets are never reset once the room is cleared, or when targets_hit_in_a_row is off.
        if (!all_targets_hit && targets_hit_in_a_row)
        {
            foreach (GameObject obj in boomerang_targets)
            {
                BoomerangTarget boomerang_target = obj.GetComponent<BoomerangTarget>();
                boomerang_target.SetIdle();
            }
        }
    }
}
