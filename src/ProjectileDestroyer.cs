/*
 * Any trigger entry, whatever the other collider is, starts this object's IDestroyable.Destroy
 * coroutine.
 */
using UnityEngine;

public class ProjectileDestroyer : MonoBehaviour
{
    private IDestroyable destroyable;

    private void Start()
    {
        destroyable = GetComponent<IDestroyable>();
    }

    private void OnTriggerEnter(Collider other)
    {
        StartCoroutine(destroyable.Destroy());
    }

}
