/*
 * Moves a Rigidbody-driven object one grid cell (or half cell with half_grid) per step by
 * re-aiming its velocity each frame until it is within 0.05 of the target on both x and y. Move
 * computes the target from the last settled position and runs MoveRaw, which waits on the arrived
 * flag so steps don't overlap. During a step, a queued interrupt_dir re-aims it from the nearest
 * half-unit point. A stun sets interrupting, which ends the step and, once cleared, snaps the
 * object back to the grid through Reposition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GridMover : MonoBehaviour, IStunnable
{
    public float move_speed = 4.0f;
    private Vector2 currentPos = new Vector2(0f, 0f);
    private Vector2 nextPos = new Vector2(0f, 0f);
    public bool arrived = true;
    private bool interrupt_dir_enabled = true;
    private Rigidbody rb;

    //allows to switch directions midway or stop movement as soon as the steps ends
    public bool interrupted;
    public bool interrupting;
    public bool half_grid;
    public Util.Direction? interrupt_dir;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    private bool Arrived()
    {
        bool xArrived = Mathf.Abs(transform.position.x - nextPos.x) < 0.05f;
        bool yArrived = Mathf.Abs(transform.position.y - nextPos.y) < 0.05f;

        return xArrived && yArrived;
    }

    private void MoveTowardsNext()
    {
        // Re-aimed every frame so the path corrects itself; e.g. a target one unit right at speed
        // 4 gives velocity (4, 0).
        Vector2 dir = (nextPos - new Vector2(transform.position.x, transform.position.y)).normalized;
        rb.velocity = dir * move_speed;

    }

    private IEnumerator ArriveLock()
    {
        // Waits for the previous step to release the flag, then claims it for this step.
        while (!arrived)
        {
            yield return null;
        }
        arrived = false;
        
    }

    private void ArriveUnlock()
    {
        arrived = true;
    }

    private IEnumerator MoveRaw()
    {
        yield return ArriveLock();

        while (!Arrived())
        {
            if (interrupted || interrupting)
            {
                if (interrupted)
                {
                    interrupted = false;
                }
                while (interrupting)
                {
                    yield return null;
                }
                // The flag must be released here, or Reposition's own MoveRaw would wait forever
                // on this step's claim.
                arrived = true;
                yield return Reposition();
                yield break;
            }

            if (interrupt_dir.HasValue && interrupt_dir_enabled)
            {
                Util.Direction dir = interrupt_dir.Value;
                interrupt_dir = null;

                // Snaps to the nearest half unit, e.g. x = 1.3 gives Round(2.6) / 2 = 1.5.
                currentPos = new Vector2(Mathf.Round(transform.position.x * 2) / 2, Mathf.Round(transform.position.y * 2) / 2);
                nextPos = currentPos + Util.DirToVec(dir) * (half_grid ? .5f : 1.0f);
            }
            MoveTowardsNext();
            yield return null;
        }

        rb.velocity = Vector2.zero;
        currentPos = nextPos;
        ArriveUnlock();
    }

    public IEnumerator Reposition()
    {
        // Blocks direction changes until the object has settled back on the grid.
        interrupt_dir_enabled = false;
        if (half_grid)
        {
            currentPos = new Vector2(Mathf.Round(transform.position.x * 2) / 2, Mathf.Round(transform.position.y * 2) / 2);
        }
        else
        {
            currentPos = new Vector2(Mathf.Round(transform.position.x), Mathf.Round(transform.position.y));
        }
        // With the target equal to the snapped point, MoveRaw only drives the object onto it.
        nextPos = currentPos;
        yield return MoveRaw();

        interrupt_dir_enabled = true;
    }

    public IEnumerator Move(Util.Direction dir)
    {
        if (dir == Util.Direction.NONE)
        {
            yield break;
        }
        

        // (0, 0) is taken as not yet placed, so the object is snapped to the grid first; this also
        // happens whenever it has settled at the origin.
        if (currentPos == new Vector2(0f, 0f))
        {
            yield return Reposition();
        }
        nextPos = currentPos + Util.DirToVec(dir) * (half_grid ? .5f : 1.0f);
        yield return MoveRaw();
    }


    public void StunStart(Vector2 knockback_force)
    {
        if (TryGetComponent<GoriyaMovement>(out _))
        {
            GetComponent<Animator>().SetBool("moving", false);
        }

        // Any running MoveRaw sees this, waits until StunStop clears it and then repositions.
        interrupting = true;
        rb.velocity = Vector3.zero;
        rb.AddForce(knockback_force, ForceMode.Impulse);
      
    }

    public void StunStop()
    {
        if (TryGetComponent<GoriyaMovement>(out _))
        {
            GetComponent<Animator>().SetBool("moving", true);
        }
        interrupting = false;
    }
}
