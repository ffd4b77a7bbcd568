/*
 * Accelerates a ball from the smoothed horizontal and vertical axes and hands each collision to
 * every registered callback, in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class EECS494FunBallController : MonoBehaviour
{

    public List<VoidFunctionCollisionParam> collision_callbacks = new List<VoidFunctionCollisionParam>();
    public float acceleration = 1;
    private Rigidbody rb;
    // Start is called before the first frame update
    private void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    private void Start()
    {
        // Assigning constraints replaces any others set on the Rigidbody, leaving only the z
        // position frozen.
        GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by Time.deltaTime makes acceleration a per-second rate; the new vector's z is
        // always zero.
        rb.velocity += new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical")) *
                        acceleration * Time.deltaTime;
    }

    public delegate void VoidFunctionCollisionParam(Collision coll);
    
    private void OnCollisionEnter(Collision collision)
    {
        foreach (VoidFunctionCollisionParam cb in collision_callbacks)
        {
            cb(collision);
        }
    }
}
