using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Ends the upstairs cutscene: lifts the stun set by UpstairsAnimPlayer, then frees the player and
/// removes the cutscene object.
/// </summary>
public class UpstairsAnimEnd : StateMachineBehaviour
{
    // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Transform player = animator.transform.Find("CustomPlayer");
        ArrowKeyMovement arrowKeyMovement = player.GetComponent<ArrowKeyMovement>();
        arrowKeyMovement.StunStop();
        Animator playerAnimator = player.GetComponent<Animator>();
        playerAnimator.enabled = true;
        // The player must be unparented before Destroy removes the animator object.
        player.parent = null;
        GameObject.Find("Stop").GetComponent<Image>().enabled = false;
        Destroy(animator.gameObject);
    }

}
