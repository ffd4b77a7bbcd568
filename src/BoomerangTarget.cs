/*
 * Switch hit by boomerangs. A trigger from a CustomBoomerang-tagged object or a named boomerang
 * clone calls SetHit, which changes the visuals and plays a sound, and can schedule a return to
 * idle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BoomerangTarget : MonoBehaviour
{
    public bool return_to_idle_after_hit_duration_expires;
    public float hit_duration = 2f;

    public bool is_hit;
    public bool room_cleared;

    BoomerangTargetAnim target_visuals;

    public AudioClip target_hit_sound_clip;

    // Start is called before the first frame update
    void Start()
    {
        target_visuals = GetComponent<BoomerangTargetAnim>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "CustomBoomerang" || other.gameObject.name == "CustomBoomerang(Clone)" || other.gameObject.name == "PlayerBoomerang(Clone)")
        {
            SetHit();
        }
    }

    public void SetHit()
    {
        // Hits while already hit do nothing, so the sound and the timer start only once per hit.
        if(!is_hit) {
            is_hit = true;
            target_visuals.SetHit();
            AudioSource.PlayClipAtPoint(target_hit_sound_clip, Camera.main.transform.position);
            if (return_to_idle_after_hit_duration_expires)
            {
                StartCoroutine(SetIdleAfterSeconds(hit_duration));
            }
        }
        
    }

    public void SetIdle()
    {
        if (is_hit)
        {
            is_hit = false;
            target_visuals.SetIdle();
        }
        
    }

    public IEnumerator SetIdleAfterSeconds(float duration)
    {
        yield return new WaitForSeconds(duration);
        // If room_cleared was set during the wait, the target stays hit.
        if (!room_cleared)
        {
            SetIdle();
        }
    }
}
