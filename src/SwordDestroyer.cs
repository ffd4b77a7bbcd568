/*
 * Ends a flying sword by stopping its Rigidbody, spawning the explosion object at its position and
 * destroying it. It also clears the Inventory's flying_sword_active flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SwordDestroyer : MonoBehaviour, IDestroyable
{
    Rigidbody rb;
    private Animator animator;
    public Inventory inventory;

    public GameObject flyingSwordExplosion;

    private void Start() {
        rb = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
    }
    public IEnumerator Destroy()
    {
        rb.velocity = Vector3.zero;
        Instantiate(flyingSwordExplosion, transform.position, Quaternion.identity);
        Destroy(gameObject);
        // Unity destroys the object at the end of the frame, so this line still runs after the
        // Destroy call.
        inventory.flying_sword_active = false;
        yield break;
    }
}
