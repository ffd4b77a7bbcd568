/*
 * When its animator state exits, asks the animated object's FlyingSwordThrower to try a throw.
 */
using UnityEngine;

public class ThrowFlyingSword : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.GetComponent<FlyingSwordThrower>().TryThrowFlyingSword();
    }
}
