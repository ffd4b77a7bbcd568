using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns a death animation at this position and destroys the parent game object, which removes
/// this child along with it.
/// </summary>
public class WallMasterDestroyer : MonoBehaviour, IDestroyable
{
    public IEnumerator Destroy()
    {
        var deathAnim = GameObject.Find("DeathAnim");
        var destroy_animation = Instantiate(deathAnim, transform.position, Quaternion.identity);
        var animateDeath = destroy_animation.GetComponent<DeathAnimator>();
        animateDeath.Die();
        Destroy(transform.parent.gameObject);
        yield break;
    }
}
