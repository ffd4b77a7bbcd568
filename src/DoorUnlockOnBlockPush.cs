/*
 * Opens a locked door once the linked block's PushableBlock reports it has been pushed. After
 * waiting block_move_duration, it swaps the sprite, turns the BoxCollider into a thinner trigger
 * and plays the jingle at the camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class DoorUnlockOnBlockPush : MonoBehaviour
{
    public GameObject block;
    public AudioClip door_unlock_puzzle_jingle;
    public Sprite unlocked_sprite;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (tag == "locked" && block.GetComponent<PushableBlock>().block_already_pushed)
        {

            // Retagging before starting the coroutine stops Update from starting it again on later
            // frames.
            tag = "Untagged";
            StartCoroutine(UnlockDoor(block.GetComponent<PushableBlock>().block_move_duration));
        }

    }

    IEnumerator UnlockDoor(float block_push_duration)
    {
        float end_time = Time.time + block_push_duration;
        // Polls Time.time each frame, so the unlock lands on the first frame after the push
        // duration.
        while (Time.time < end_time)
        {
            yield return null;
        }

        GetComponent<SpriteRenderer>().sprite = unlocked_sprite;

        GetComponent<BoxCollider>().isTrigger = true;
        GetComponent<BoxCollider>().size = new Vector3(0.4f, 1, 1);
        AudioSource.PlayClipAtPoint(door_unlock_puzzle_jingle, Camera.main.transform.position);
    }
}
