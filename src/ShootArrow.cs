using UnityEngine;

public class ShootArrow : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // The arrow leaves at the end of the draw animation.
        animator.GetComponent<BowShooter>().Fire();
    }
}
