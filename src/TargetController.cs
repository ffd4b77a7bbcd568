/*
 * After Activate is called, this waits truce_time and then fires a bullet at the player every
 * launch_interval seconds, for as long as the object exists. Each bullet is a clone of the scene
 * object TargetBullet. It starts its own countdown, records this object as its shooter, and is
 * given a velocity toward the player. The empty IStunnable methods mean stuns have no effect on
 * this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetController : MonoBehaviour, IStunnable
{
    public bool activated;

    private GameObject customPlayer;
    private GameObject bulletPrefab;

    public bool launch_bullet = true;
    public float truce_time = 4f;
    public float bullet_speed = 4f;
    public float launch_interval = 2f;
    // Start is called before the first frame update
    void Start()
    {
        customPlayer = GameObject.Find("CustomPlayer");
        bulletPrefab = GameObject.Find("TargetBullet");

    }

    public void Activate() 
    {
        activated = true;
        // With launch_bullet off, Activate only sets the activated flag.
        if (launch_bullet)
        {
            StartCoroutine(ConstantlyLaunch());
        }
    }

    void LaunchProjectile()
    {
        GameObject bullet = Instantiate(bulletPrefab, transform.position, Quaternion.identity);

        BulletDestoyer bulletDestroyer = bullet.GetComponent<BulletDestoyer>();
        
        bulletDestroyer.Countdown();

        bulletDestroyer.shooter = gameObject;

        Rigidbody rb = bullet.GetComponent<Rigidbody>();
        // The aim is taken at the moment of launch, so the bullet flies toward where the player
        // was then, at bullet_speed units per second.
        rb.velocity = (customPlayer.transform.position - transform.position).normalized * bullet_speed;
    }

    IEnumerator ConstantlyLaunch() {
        // With the defaults, the first shot comes 4 s after activation and later shots follow
        // every 2 s.
        yield return new WaitForSeconds(truce_time);

        while (true) 
        {
            LaunchProjectile();
            yield return new WaitForSeconds(launch_interval);
        }
        


    }
    public void StunStart(Vector2 knockback_force) {}
    public void StunStop() {}
}
