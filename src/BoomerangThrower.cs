/*
 * Throws the boomerang in two steps. TryThrowBoomerang checks that the player owns one, is not
 * stunned or attacking and has none in flight, then marks it thrown, stops movement and starts the
 * animation with the recorded facing. Throw spawns the projectile and listens for its destruction
 * to allow the next throw.
 */
using UnityEngine;

public class BoomerangThrower : MonoBehaviour
{
    public bool got_boomerang = true;

    public AudioClip boomerang_sound_clip;

    Animator animator;
    Inventory inventory;
    GameObject boomerangPrefab;

    DirectionRecorder directionRecorder;

    // Start is called before the first frame update
    Rigidbody rb;
    void Start()
    {
        animator = GetComponent<Animator>();
        inventory = GetComponent<Inventory>();

        boomerangPrefab = GameObject.Find("PlayerBoomerang");
        directionRecorder = GetComponent<DirectionRecorder>();
        rb = GetComponent<Rigidbody>();
    }

    public void TryThrowBoomerang()
    {
        if (!got_boomerang || inventory.stunning || inventory.attacking || inventory.boomerang_thrown)
        { return; }

        AudioSource.PlayClipAtPoint(boomerang_sound_clip, Camera.main.transform.position);
        inventory.boomerang_thrown = true;
        inventory.attacking = true;
        rb.velocity = Vector3.zero;
        animator.SetFloat("h_axis", directionRecorder.h_axis);
        animator.SetFloat("v_axis", directionRecorder.v_axis);
        animator.SetTrigger("boomerang");

    }

    public void Throw()
    {

        GameObject boomerang = Instantiate(boomerangPrefab, transform.position, Quaternion.identity);
        // Passing the player as thrower lets the boomerang steer back and recognize its owner on
        // contact.
        boomerang.GetComponent<IProjectileInitable>().InitProjectile(directionRecorder.h_axis, directionRecorder.v_axis, gameObject);

        // OnBoomerangDestroy clears boomerang_thrown; without this subscription no later throw
        // would pass the guard.
        boomerang.GetComponent<BoomerangDestroyer>().Destroyed += OnBoomerangDestroy;

    }

    private void OnBoomerangDestroy()
    {
        inventory.boomerang_thrown = false;
    }
}
