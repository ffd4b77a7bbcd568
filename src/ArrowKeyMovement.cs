/*
 * Moves the object in four directions from the raw arrow or WASD axes, and keeps the Animator and
 * DirectionRecorder facing in step while no attack is running. Each frame, Update drops vertical
 * input whenever horizontal input is present. It then sets the Rigidbody velocity unless Inventory
 * reports stunning or attacking. On an axis with no input, the velocity keeps drifting in the last
 * pressed direction until the position comes within 0.05 of a whole or half unit. StunStart sets
 * Inventory.stunning, which stops Update from overwriting the knockback velocity until StunStop
 * clears it.
 */
using UnityEngine;
using UnityEngine.Events;

public class ArrowKeyMovement : MonoBehaviour, IStunnable
{
    Rigidbody rb;
    public float movement_speed = 4.0f;
    public float revise_speed = 4.0f;
    private float last_h_input;
    private float last_v_input;
    private bool disable_control = false;
    Inventory inventory;
    Animator animator;
    DirectionRecorder directionRecorder;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        inventory = GetComponent<Inventory>();
        animator = GetComponent<Animator>();
        directionRecorder = GetComponent<DirectionRecorder>();
    }

    private void ProcessInput(ref float h_input, ref float v_input)
    {
        // Horizontal input wins over vertical, so diagonal presses become pure horizontal moves.
        if(Mathf.Abs(h_input)>0)
        {
            v_input = 0;
        }
    }

    private void UpdateAnimation(float h_input, float v_input)
    {
        if (h_input != 0 || v_input != 0)
        {
            animator.SetBool("moving", true);
            animator.SetFloat("h_axis", h_input);
            animator.SetFloat("v_axis", v_input);

            directionRecorder.h_axis = h_input;
            directionRecorder.v_axis = v_input;
        } else
        {
            animator.SetBool("moving", false);
        }
    }

    // Update is called every frame
    void Update()
    {
        float h_input = Input.GetAxisRaw("Horizontal");
        float v_input = Input.GetAxisRaw("Vertical");

        ProcessInput(ref h_input, ref v_input);

        // While attacking, the facing and the recorded direction stay frozen at their last values.
        if(!inventory.attacking)
        {
            UpdateAnimation(h_input, v_input);
        }
        

        if(!inventory.stunning && !inventory.attacking)
        {
            // The last inputs are passed by ref, so the fields keep the most recent nonzero
            // direction across frames.
            rb.velocity = DecideVelocity(transform.position.x, transform.position.y, h_input, v_input,
                                                ref last_h_input, ref last_v_input, movement_speed, revise_speed);
        }
    }

    static void PrimaryVelocity(float h_input, float v_input, float movement_speed, out float h_velocity,
                                    out float v_velocity)
    {
        h_velocity = h_input * movement_speed;
        v_velocity = v_input * movement_speed;
    }

    /// <summary>
    /// Zero input leaves last_input as it was, so it always holds the sign of the last nonzero
    /// press.
    /// </summary>
    static void RecordLastInput(float input, ref float last_input)
    {
        if(input!= 0)
        {
            last_input = input;
        }
    }

    static void ReviseOrthogonal(float ortho_input, float last_ortho_input, float ortho_pos, float revise_speed, ref float ortho_velocity)
    {
        if (ortho_input != 0)
        {
            return;
        }

        // The int cast truncates toward zero: x = 3.3 gives 0.3, but x = -2.3 gives -0.3, which
        // falls outside both ranges and so gets no drift.
        float deviance = ortho_pos - (int)ortho_pos;

        // deviance >= (1/2 unit + 1/20 unit); deviance <= (1 unit - 1/20 unit)
        bool above = deviance >= (.5f + .05f) && deviance <= (1f - .05f);
        // deviance >= (0 + 1/20 unit) && deviance <= (1/2 unit - 1/20 unit)
        bool underneath = deviance >= (0f + .05f) && deviance <= (.5f - .05f);


        if (above || underneath){
            // Example: x = 3.3 with no horizontal input, last press -1 and revise_speed 4 gives
            // -4, so the object keeps moving left until the fraction reaches 0.05 or less.
            ortho_velocity = revise_speed * last_ortho_input;
        }
        else
        {
            ortho_velocity = 0;
        }
    }

    private static Vector2 DecideVelocity(float x, float y, float h_input, float v_input, 
                                            ref float last_h_input, ref float last_v_input,
                                            float movement_speed, float revise_speed)
    {
        RecordLastInput(h_input, ref last_h_input);
        RecordLastInput(v_input, ref last_v_input);

        float h_velocity;
        float v_velocity;

        PrimaryVelocity(h_input, v_input, movement_speed, out h_velocity, out v_velocity);

        ReviseOrthogonal(h_input, last_h_input, x, revise_speed, ref h_velocity);
        ReviseOrthogonal(v_input, last_v_input, y, revise_speed, ref v_velocity);

        return new Vector2(h_velocity, v_velocity);
    }

    public void StunStart(Vector2 knockback_force)
    {
        inventory.stunning = true;
        // Clearing the velocity first means the knockback impulse isn't added on top of walking
        // speed.
        rb.velocity = Vector3.zero;
        rb.AddForce(knockback_force, ForceMode.Impulse);
    }

    public void StunStop()
    {
        inventory.stunning = false;
    }
    public void StunFor(float time, Vector2 knockback_force)
    {
        StunStart(knockback_force);
        // StunStop is called by name after time seconds.
        Invoke("StunStop", time);
    }


    /// <summary>
    /// With both last inputs at zero, the drift correction gives zero velocity until a new press.
    /// </summary>
    public void ResetLastDirection()
    {
        last_h_input = 0.0f;
        last_v_input = 0.0f;
    }



}
