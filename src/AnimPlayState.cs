/*
 * Flag that other components read and set to track whether an animation is playing.
 */
using UnityEngine;

public class AnimPlayState : MonoBehaviour
{
    public bool is_playing;
}
