/*
 * Static coroutine helpers that callers pass to StartCoroutine: one moves a transform linearly
 * between two points over a duration, the other toggles a sprite's flipX on a timer.
 */
using System.Collections;
using UnityEngine;

public class CoroutineUtilities
{
    public static IEnumerator MoveObjectOverTime(Transform target, Vector3 initial_pos, Vector3 dest_pos, float duration_sec)
    {
        float initial_time = Time.time;
        float progress = (Time.time - initial_time) / duration_sec;
        // A duration of zero or less skips the loop and snaps straight to dest_pos. With 2
        // seconds, after 1 second progress is 0.5 and the target sits halfway.
        while (duration_sec > 0 && progress < 1)
        {
            progress = (Time.time - initial_time) / duration_sec;
            Vector3 new_pos = Vector3.Lerp(initial_pos, dest_pos, progress);
            target.position = new_pos;
            yield return null;
        }
        // Progress on the last frame can pass 1, so this sets the exact end point.
        target.position = dest_pos;
    }

    /** Flips a sprite every `flip_interval` seconds forever. Used for sprite animation. */
    public static IEnumerator FlipSpriteEveryInterval(SpriteRenderer target, float flip_interval)
    {
        float next_flip = Time.time + flip_interval;
        while (true) // forever
        {
            if (Time.time >= next_flip)
            {
                // The next flip is timed from the frame this flip actually happened on.
                next_flip = Time.time + flip_interval;
                if (target.flipX)
                {
                    target.flipX = false;
                }
                else
                {
                    target.flipX = true;
                }
            }
            yield return null;
        }
    }
}
