/*
 * When Destroy runs, this spawns an explosion clone at the target, raises Destroyed with the
 * target's position, plays one of four explosion clips at the camera, and removes the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TargetDestroyer : MonoBehaviour, IDestroyable
{

    
    public AudioClip explosion1;
    public AudioClip explosion2;
    public AudioClip explosion3;
    public AudioClip explosion4;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public IEnumerator Destroy() 
    {
        Debug.Log("Target Destroyer called");
        GameObject explosion = Instantiate(GameObject.Find("Explosion"), transform.position, Quaternion.identity);
        ExplosionController explosionController = explosion.GetComponent<ExplosionController>();
        explosionController.Explode();

        // The event is raised before the object is destroyed. Listeners such as Room5Logic receive
        // the position as a Vector2, with z dropped.
        Destroyed?.Invoke(transform.position);

        
        List<AudioClip> clipChoice = new List<AudioClip>();
        clipChoice.Add(explosion1);
        clipChoice.Add(explosion2);
        clipChoice.Add(explosion3);
        clipChoice.Add(explosion4);
        // The integer overload of Range excludes its upper bound, so this picks an index from 0 to
        // 3.
        int randomChoice = UnityEngine.Random.Range(0, 4);
        AudioSource.PlayClipAtPoint(clipChoice[randomChoice], Camera.main.transform.position);
        Destroy(gameObject);
        
        yield break;
    }

    public event Action<Vector2> Destroyed;
    
}
