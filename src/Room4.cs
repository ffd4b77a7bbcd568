/*
 * Each frame until the room is cleared, this counts the boomerang targets whose is_hit is set.
 * When all are hit, it latches all_targets_hit and, after 0.5 s, plays a sound, destroys the walls
 * tagged room_4_special_wall, and sets room_cleared on every target. It also watches the player's
 * Inventory.boomerang_thrown. When a throw ends before the room is cleared and
 * targets_hit_in_a_row is set, every target returns to idle, so all of them must be hit within one
 * throw.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room4 : MonoBehaviour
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

        GameObject[] room_4_walls = GameObject.FindGameObjectsWithTag("room_4_special_wall");
        foreach (GameObject wall in room_4_walls)
        {
            Destroy(wall);
        }

        // Targets are flagged room_cleared only after the 0.5 s delay, so during that half second
        // they do not yet carry the flag.
        foreach (GameObject obj in boomerang_targets)
        {
            BoomerangTarget boomerangtarget = obj.GetComponent<BoomerangTarget>();
            boomerangtarget.room_cleared = true;
        }
    }

    void UpdateBoomerangState()
    {
        // This is edge detection on boomerang_thrown: each true-to-false transition triggers one
        // reset.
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
