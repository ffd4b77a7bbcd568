/*
 * An IDestroyable coroutine that destroys this game object and ends at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DefaultDestroyer : MonoBehaviour, IDestroyable
{
    public IEnumerator Destroy()
    {
        Destroy(gameObject);
        yield break;
    }
}
