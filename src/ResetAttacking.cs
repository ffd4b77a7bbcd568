using UnityEngine;

public class ResetAttacking : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Attacking ends when the attack state is left.
        animator.GetComponent<Inventory>().ResetAttacking();
    }
}
