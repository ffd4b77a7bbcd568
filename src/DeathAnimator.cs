/*
 * Die fetches the Animator on call, so it works right after Instantiate.
 */
using UnityEngine;

public class DeathAnimator : MonoBehaviour
{
    private Animator animator;

    public void Die()
    {
        animator = GetComponent<Animator>();
        animator.SetTrigger("die");
        
    }
}
