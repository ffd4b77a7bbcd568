/*
 * Enemy that keeps firing at the object named CustomPlayer. Start looks up the player and a scene
 * object named Bullet, which serves as the template. It then starts an endless coroutine that
 * clones the template, gives the clone's BulletDestoyer its shooter and starts its countdown, and
 * sets the clone's velocity.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AquaShooter : MonoBehaviour
{
    public float shoot_speed = 4f;
    public float shoot_interval = 0.25f;

    GameObject customPlayer;
    
    GameObject bulletPrefab;
    void Start()
    {
        customPlayer = GameObject.Find("CustomPlayer");
        bulletPrefab = GameObject.Find("Bullet");
        StartCoroutine(ConstantlyShoot());
    }

    IEnumerator ConstantlyShoot()
    {
        while (true)
        {
            GameObject bullet = Instantiate(bulletPrefab,transform.position + new Vector3(-1f, 0.8f),Quaternion.identity);
            BulletDestoyer bd = bullet.GetComponent<BulletDestoyer>();
            bd.shooter = gameObject;
            bd.Countdown();

            Rigidbody bulletRigidbody = bullet.GetComponent<Rigidbody>();

            Vector3 direction = (customPlayer.transform.position - transform.position).normalized;

            // Rotating about z by a random angle spreads shots up to 60 degrees either side of the
            // aim line in the xy plane.
            float randomAngle = Random.Range(-60f, 60f);
            Vector3 shootDirection = Quaternion.Euler(0f, 0f, randomAngle) * direction;

            bulletRigidbody.velocity = shootDirection * shoot_speed;

            yield return new WaitForSeconds(shoot_interval);
        }
    }
}
