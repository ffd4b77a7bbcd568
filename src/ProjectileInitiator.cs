using UnityEngine;

/// <summary>
/// Sends a projectile the way it is aimed and keeps its thrower, which the flyers steer back to
/// and the collision handlers catch on; thrower stays null for projectiles that do not return.
/// </summary>
public class ProjectileInitiator : MonoBehaviour, IProjectileInitable
{
    public float speed = 8f;
    public GameObject thrower;

    public void InitProjectile(float h_axis, float v_axis, GameObject thrower = null)
    {
        this.thrower = thrower;
        GetComponent<Rigidbody>().velocity = new Vector2(h_axis, v_axis).normalized * speed;
    }
}
