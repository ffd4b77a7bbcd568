/*
 * On death, plays a sound at the camera and may drop an item, then spawns a death animation and
 * removes itself. Start finds scene objects named RupeePrefab, HeartPrefab and BombPrefab to clone
 * later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StalfosDestroyer : MonoBehaviour, IDestroyable
{
    public AudioClip enemy_destroy_sound_clip;
    private GameObject rupee;
    private GameObject heart;
    private GameObject bomb;
    private void Start() {
        rupee = GameObject.Find("RupeePrefab");
        heart = GameObject.Find("HeartPrefab");
        bomb = GameObject.Find("BombPrefab");
    }
    public IEnumerator Destroy()
    {
        AudioSource.PlayClipAtPoint(enemy_destroy_sound_clip, Camera.main.transform.position);
        var random = new System.Random();
        // Next(0, 6) returns 0 to 5: 0 drops a rupee, 1 a heart, 2 a bomb, and 3 to 5 drop
        // nothing.
        int drop_type = random.Next(0, 6);
        switch (drop_type) {
            case 0:
                Instantiate(rupee, transform.position, Quaternion.identity);
                break;
            case 1:
                Instantiate(heart, transform.position, Quaternion.identity);
                break;
            case 2:
                Instantiate(bomb, transform.position, Quaternion.identity);
                break;
        }
        
        var deathAnim = GameObject.Find("DeathAnim");
        // The clone of the scene object named DeathAnim plays its "die" trigger where this enemy
        // stood.
        var destroy_animation = Instantiate(deathAnim, transform.position, Quaternion.identity);
        var animateDeath = destroy_animation.GetComponent<DeathAnimator>();
        animateDeath.Die();
        Destroy(gameObject);
        yield break;
    }
}
