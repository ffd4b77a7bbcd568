/*
 * Counts hit targets every frame until all of them report is_hit in the same frame. It then waits
 * 0.5 s, plays a sound and destroys every object tagged "room_2_special_wall". After that the
 * check stops, so targets reverting later restore nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Room2 : MonoBehaviour
{
    public GameObject[] boomerang_targets;
    public int num_targets_hit;
    public bool all_targets_hit;
    public bool boomerang_currently_thrown;
    public AudioClip all_targets_hit_sound_clip;
    private Inventory player;

    // Start is called before the first frame update
    void Start()
    {
        GameObject customPlayer = GameObject.Find("CustomPlayer");
        if (customPlayer != null)
        {
            player = customPlayer.GetComponent<Inventory>();
        }
        if (player == null)
        {
            // This fallback runs when "CustomPlayer" is missing or has no Inventory.
            player = GameObject.Find("Player").GetComponent<Inventory>();
        }
    }

    // Update is called once per frame
    void Update()
    {
	    if (!all_targets_hit) {
		    num_targets_hit = CheckTargetsHit();
		    // With an empty array, 0 >= 0 clears the room on the first frame.
		    if (num_targets_hit >= boomerang_targets.Length) {
			    all_targets_hit = true;
			    // remove special wall
			    StartCoroutine(RoomCleared());
		    }
	    }
    }

    IEnumerator RoomCleared()
    {
	    yield return new WaitForSeconds(0.5f);
	    AudioSource.PlayClipAtPoint(all_targets_hit_sound_clip, Camera.main.transform.position);
	    GameObject[] special_walls = GameObject.FindGameObjectsWithTag("room_2_special_wall");
	    foreach (GameObject wall in special_walls) {
		    Destroy(wall);
	    }	    
    }

    private int CheckTargetsHit() {
	    int result = 0;
	    for (int i = 0; i < boomerang_targets.Length; i++) {
		    // Every entry needs a BoomerangTarget component, or this throws
		    // NullReferenceException.
		    if (boomerang_targets[i].GetComponent<BoomerangTarget>().is_hit) {
			    result++;
		    }
	    }

	    return result;
    }
}
