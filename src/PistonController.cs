using UnityEngine;

/// <summary>
/// Moves the piston along y at speed: down unless v_dir is set to 1, as for a piston placed below
/// the player.
/// </summary>
public class PistonController : MonoBehaviour
{
    public float v_dir = -1f;
    public float speed = 1f;

    void Update()
    {
        transform.position += new Vector3(0, v_dir * speed * Time.deltaTime, 0);
    }
}
