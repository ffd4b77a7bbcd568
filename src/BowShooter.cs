/*
 * Player bow. WeaponControl calls TryFireArrow, which checks that the player is free, the cooldown
 * has passed and a rupee is available. It then spends one rupee, freezes the player and starts the
 * arrow animation. Fire spawns the arrow along the recorded facing.
 */
using UnityEngine;

public class BowShooter : MonoBehaviour
{

    public float fireRate = .5f;
    public AudioClip fire_arrow_sound_clip;

    public GameObject arrowProjectilePrefab;
    Inventory inventory;
    DirectionRecorder directionRecorder;
    Animator animator;
    float next_arrow_time;
    Rigidbody rb;

    // Start is called before the first frame update
    void Start()
    {
        inventory = GetComponent<Inventory>();

        arrowProjectilePrefab = GameObject.Find("ArrowProjectilePrefab");
        directionRecorder = GetComponent<DirectionRecorder>();
        animator = GetComponent<Animator>();

        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void TryFireArrow()
    {
        // Rupees act as ammo. With fireRate 0.5, an arrow fired at t = 3.0 sets next_arrow_time to
        // 3.5, and presses before then are ignored.
        if (!inventory.stunning && !inventory.attacking && Time.time >= next_arrow_time && inventory.rupee_count > 0)
        {
            AudioSource.PlayClipAtPoint(fire_arrow_sound_clip, Camera.main.transform.position);

            next_arrow_time = Time.time + fireRate;
            inventory.rupee_count -= 1;

            inventory.attacking = true;
            rb.velocity = Vector3.zero;
            animator.SetFloat("h_axis", directionRecorder.h_axis);
            animator.SetFloat("v_axis", directionRecorder.v_axis);
            animator.SetTrigger("arrow");
        }
    }
    
    public void Fire()
    {
        GameObject arrow = Instantiate(arrowProjectilePrefab, transform.position, Quaternion.identity);
        // Unlike the boomerang, the arrow gets no thrower.
        arrow.GetComponent<IProjectileInitable>().InitProjectile(directionRecorder.h_axis, directionRecorder.v_axis, null);
    }
}
