using UnityEngine;

public class ResetAnimation : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Clears the flag when the state ends so the animation can be started again.
        animator.GetComponent<AnimPlayState>().is_playing = false;
    }
}
