/*
 * When its animator state exits, returns one wall master to the shared counter and destroys the
 * animated object.
 */
using UnityEngine;

public class RecycleWallmaster : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        GameObject.Find("WallMasterCounter").GetComponent<WallMasterCounter>().remaining_wallMasters += 1;
        Destroy(animator.gameObject);
    }
}
