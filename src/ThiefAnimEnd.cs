using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ends the thief cutscene: gives back movement and animation and detaches the player before
/// destroying the cutscene object.
/// </summary>
public class ThiefAnimEnd : StateMachineBehaviour
{
     // OnStateExit is called when a transition ends and the state machine finishes evaluating this state
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
        Transform player = animator.transform.Find("CustomPlayer");
        player.GetComponent<ArrowKeyMovement>().enabled = true;
        player.GetComponent<Animator>().enabled = true;
        // Unparenting must come before Destroy, or the player is destroyed too.
        player.parent = null;
        GameObject.Find("Stop").GetComponent<Image>().enabled = false;
        Destroy(animator.gameObject);
    }
}
