using UnityEngine;

public class SelfDestruct : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Destroys the whole object when its animation state ends.
        Destroy(animator.gameObject);
    }
}
