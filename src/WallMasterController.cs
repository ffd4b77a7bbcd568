/*
 * Go fires the animator trigger "topbottom" or "bottomtop", depending on topBottom.
 */
using System.Collections.Generic;
using UnityEngine;

public class WallMasterController : MonoBehaviour
{
    private Animator animator;
    public bool topBottom = true;

    private Dictionary<bool, string> anim_map = new Dictionary<bool, string>()
    {
        {true, "topbottom" },
        {false, "bottomtop" }
    };

    public void Go()
    {
        // The animator is fetched here, so Go works when called straight after Instantiate.
        animator = GetComponent<Animator>();
        animator.SetTrigger(anim_map[topBottom]);
    }
}
