using UnityEngine;

/** Controls the swinging of the player sword for attacking. */
public class SwordSwinger : MonoBehaviour
{
    public float flying_sword_speed = 8f;
    public AudioClip sword_swing_sound_clip;

    Animator animator;
    DirectionRecorder directionRecorder;
    Inventory inventory;

    // Start is called before the first frame update
    Rigidbody rb;
    void Start()
    {
        animator = GetComponent<Animator>();
        inventory = GetComponent<Inventory>();
        directionRecorder = GetComponent<DirectionRecorder>();
        rb = GetComponent<Rigidbody>();
    }

   private void TrySwing()
    {
        // A swing is refused while stunned or mid-attack; attacking is set here and must be
        // cleared elsewhere.
        if (inventory.stunning || inventory.attacking)
        { return; }
        Debug.Log("Attacking");
        inventory.attacking = true;
        // The player is stopped so they do not slide during the swing.
        rb.velocity = Vector3.zero;
        animator.SetFloat("h_axis", directionRecorder.h_axis);
        animator.SetFloat("v_axis", directionRecorder.v_axis);
        animator.SetTrigger("swing");
        Debug.Log("Set trigger swing");

        AudioSource.PlayClipAtPoint(sword_swing_sound_clip, Camera.main.transform.position);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            TrySwing();
        }
    }
}
