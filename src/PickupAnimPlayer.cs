using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pickup cutscene: holds the player and the stalfos inside this animator and unlocks the throw;
/// PickupAnimEnd undoes all of this.
/// </summary>
public class PickupAnimPlayer : MonoBehaviour
{
    public void StartPlaying()
    {
        GameObject customPlayer = GameObject.Find("CustomPlayer");
        customPlayer.GetComponent<ArrowKeyMovement>().StunStart(new Vector2(0, 0));
        customPlayer.GetComponent<Animator>().enabled = false;
        customPlayer.transform.parent = transform;

        GameObject stalfos = GameObject.Find("CustomStalfos");
        stalfos.GetComponent<Animator>().enabled = false;
        stalfos.GetComponent<StalfosMovement>().enabled = false;
        stalfos.transform.parent = transform;

        GameObject.Find("Stop").GetComponent<Image>().enabled = true;
        customPlayer.GetComponent<CustomBooerangThrower>().UnlockThrow();
        StartCoroutine(AfterStart());
    }

    private IEnumerator AfterStart()
    {
        // One frame passes between reparenting and Rebind, as in the other cutscenes.
        yield return null;
        Animator animator = GetComponent<Animator>();
        animator.Rebind();
        animator.SetTrigger("start");
    }
}
