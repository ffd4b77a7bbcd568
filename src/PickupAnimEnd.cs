/*
 * When the pickup animation state exits, this hands control back to the scene. It detaches the
 * player and Stalfos children from the animated object, re-enables their animators and movement,
 * resets the player's facing, shows the weapon UI, hides the Stop image, and then destroys the
 * animation object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PickupAnimEnd : StateMachineBehaviour
{
     // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Transform player = animator.transform.Find("CustomPlayer");
        player.parent = null;
        Animator playerAnimator = player.GetComponent<Animator>();
        playerAnimator.enabled = true;
        ArrowKeyMovement arrowKeyMovement = player.GetComponent<ArrowKeyMovement>();
        // Setting h_axis to 0 and v_axis to -1 puts the player's animator in its downward-facing
        // pose.
        playerAnimator.SetFloat("h_axis", 0.0f);
        playerAnimator.SetFloat("v_axis", -1.0f);
        arrowKeyMovement.ResetLastDirection();
        arrowKeyMovement.StunStop();

        Transform stalfos = animator.transform.Find("CustomStalfos");
        stalfos.GetComponent<Animator>().enabled = true;
        stalfos.GetComponent<StalfosMovement>().enabled = true;
        // Both children are unparented before the Destroy below, so they are not destroyed along
        // with the animation object.
        stalfos.parent = null;
        
        GameObject.Find("WeaponText").GetComponent<Text>().enabled = true;
        GameObject.Find("BoomerangImage").GetComponent<Image>().enabled = true;
        GameObject.Find("Stop").GetComponent<Image>().enabled = false;
        Destroy(animator.gameObject);
    }
}
