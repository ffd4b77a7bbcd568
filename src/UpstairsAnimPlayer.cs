using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Upstairs cutscene: stuns the player, parents it into this animator and plays; UpstairsAnimEnd
/// undoes all of this.
/// </summary>
public class UpstairsAnimPlayer : MonoBehaviour
{
    Animator animator;
    ArrowKeyMovement arrowKeyMovement;
    Animator playerAnimator;
    // Start is called before the first frame update
    void Start()
    {
    }

    public void Play() 
    {
        StartCoroutine(StartPlaying());
    }

    public IEnumerator StartPlaying()
    {

        // Removes the placeholder child so GameObject.Find and the rebind pick up the real player;
        // Destroy waits for the frame's end, so it is hidden from GameObject.Find at once.
        transform.Find("CustomPlayer").gameObject.SetActive(false);
        Destroy(transform.Find("CustomPlayer").gameObject);

        animator = GetComponent<Animator>();
        GameObject customPlayer = GameObject.Find("CustomPlayer");
        arrowKeyMovement = customPlayer.GetComponent<ArrowKeyMovement>();
        playerAnimator = customPlayer.GetComponent<Animator>();
        arrowKeyMovement.StunStart(new Vector2(0, 0));
        playerAnimator.enabled = false;
        customPlayer.transform.parent = transform;
        GameObject.Find("Stop").GetComponent<Image>().enabled = true;
        // One frame passes between reparenting and Rebind so the animator binds the new child.
        yield return null;
        animator.Rebind();
        animator.SetTrigger("play");
    }

}
