/*
 * Tracks health, and on death runs this object's IDestroyable.Destroy as a coroutine through the
 * Die event. Start wires that handler. AlterHealth raises Die each time the result is at or below
 * zero, so repeated hits after death raise it again. Health is mirrored to an optional
 * CustomUIDisplayer.
 */
using UnityEngine;

public class HealthManager : MonoBehaviour
{
    public float health = 2;
    public float max_health = 10;
    public bool has_damage_sound;
    public AudioClip take_damage_sound_clip;
    private IDestroyable destroyable;
    private CustomUIDisplayer customUIDisplayer;
    public event System.Action Die;

    private void Start()
    {
        destroyable = GetComponent<IDestroyable>();
        Die += () =>
        {
            StartCoroutine(destroyable.Destroy());
        };
        customUIDisplayer = GetComponent<CustomUIDisplayer>();
        customUIDisplayer?.SetHealth(health.ToString());
    }

    public void AlterHealth(float delta)
    {
        // Example: health 2 and delta -3 give -1, so the damage sound plays and Die fires.
        health += delta;

        // If taking damage and has take damage sound
        if (has_damage_sound && delta < 0)
        {
            AudioSource.PlayClipAtPoint(take_damage_sound_clip, Camera.main.transform.position);
        }

        if(health <= 0)
        {
            Debug.Log("Die called");
            Die();
        }
        customUIDisplayer?.SetHealth(health.ToString());
    }

    public void SetHealth(float num)
    {
        // SetHealth never checks for death, even when num is zero or below.
        health = num;
        customUIDisplayer?.SetHealth(health.ToString());
    }

    public bool FullHealth()
    {
        return health >= max_health;
    }
}
