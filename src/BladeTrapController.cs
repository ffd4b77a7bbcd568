using UnityEngine;

public class BladeTrapController : MonoBehaviour
{
    Animator animator;

    AnimPlayState animPlayState;

    /** Must be used if this object is loaded into the scene in a new room, otherwise animation will break. */
    public void ResetAnimation()
    {
        animPlayState = GetComponent<AnimPlayState>();
    }

    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        animPlayState = GetComponent<AnimPlayState>();
    }

    public void TryClamp(string position)
    {
        // A new clamp is refused until is_playing is cleared elsewhere, so overlapping triggers
        // start only one clamp.
        if(!animPlayState.is_playing)
        {
            animPlayState.is_playing = true;
            animator.SetTrigger("clamp_" + position);
        }
    }
}
