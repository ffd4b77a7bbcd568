/*
 * Sends a "player"-tagged object entering this trigger back to a fixed position and moves the main
 * camera with it, unless this is disabled or the player's DamageTaker has cheating set.
 */
using UnityEngine;

public class WallMasterCollider : MonoBehaviour, IDamageDealable, IStunnable
{
    // Start is called before the first frame update

    private Animator animator;
    private bool active = true;

    void Start()
    {
        // The Animator is looked up on the parent, so this collider must sit on a child object.
        animator = transform.parent.GetComponent<Animator>();
    }
    public void Disable()
    {
        active = false;
    }
    public void Enable()
    {
        active = true;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (active && other.tag == "player")
        {
            // Each "player"-tagged collider is expected to carry a DamageTaker.
            if (other.GetComponent<DamageTaker>().cheating)
            {
                return;
            }
            
            other.transform.position = new Vector3(39.5f, 1.0f, 0f);
            Camera.main.transform.position = new Vector3(39.52f, 6.56f, -10f);
        }
    }

    public void StunStart(Vector2 knockback_force)
    {
        // Speed 0 freezes the parent's animation until StunStop sets it back to 1.
        animator.speed = 0;
    }

    public void StunStop()
    {
        animator.speed = 1;
    }
}
