using UnityEngine;

public class ThrowBoomerang : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        // Either thrower component may be present; one of them must be.
        BoomerangThrower boomerang_thrower = animator.GetComponent<BoomerangThrower>();
        if (boomerang_thrower != null)
        {
            boomerang_thrower.Throw();
        }
        else
        {
            animator.GetComponent<CustomBooerangThrower>().Throw();
        }
    }
}
