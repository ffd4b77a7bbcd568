/*
 * Plays the thief cutscene. Start disables player movement and schedules StartPlaying for 1 s
 * later. StartPlaying removes the placeholder child, disables the real player's Animator, and
 * reparents the real player under this object. One frame later, the animator is rebound and its
 * "start" trigger is fired. The PlayBungee, PlayCling and PlaySieist methods each play one clip at
 * the camera position.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ThiefAnimPlayer : MonoBehaviour
{
    public AudioClip bungee;
    public AudioClip cling;
    public AudioClip sieist;
    private Animator animator;
    private GameObject customPlayer;

    public void PlayBungee() 
    {
        AudioSource.PlayClipAtPoint(bungee, Camera.main.transform.position);
    }

    public void PlayCling() 
    {
        AudioSource.PlayClipAtPoint(cling, Camera.main.transform.position);
    }

    public void PlaySieist() 
    {
        AudioSource.PlayClipAtPoint(sieist, Camera.main.transform.position);
    }
    
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        customPlayer = GameObject.Find("CustomPlayer");
        ArrowKeyMovement arrowKeyMovement = customPlayer.GetComponent<ArrowKeyMovement>();
        arrowKeyMovement.enabled = false;
        // Invoke finds StartPlaying by its name string, so renaming that method breaks this call.
        Invoke("StartPlaying", 1f);

    }

    void StartPlaying(){
        // Destroy takes effect only at the end of the frame, which is why the rebind happens one
        // frame later in AfterStart.
        Destroy(transform.Find("CustomPlayer").gameObject);
        

        Animator animatorCustomPlayer = customPlayer.GetComponent<Animator>();
       
        animatorCustomPlayer.enabled = false;
        // The real player takes the placeholder's place as a child, so the cutscene animation
        // drives its transform.
        customPlayer.transform.SetParent(transform);
        StartCoroutine(AfterStart());
        
        }

    private IEnumerator AfterStart() {

        // Waiting one frame lets the placeholder's destruction complete, so Rebind binds to the
        // reparented real player.
        yield return null;
        animator.Rebind();
        animator.SetTrigger("start");
    }

}
