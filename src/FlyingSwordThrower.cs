/*
 * Throws a sword projectile along the recorded facing, only at full health and while no thrown
 * sword is flagged active. The flag is raised before spawning, so later calls return early until
 * it is cleared.
 */
using UnityEngine;

public class FlyingSwordThrower : MonoBehaviour
{
    public AudioClip flying_sword_sound_clip;

    Inventory inventory;
    GameObject flyingSwordPrefab;

    DirectionRecorder directionRecorder;

    HealthManager healthManager;
    // Start is called before the first frame update
    void Start()
    {
        inventory = GetComponent<Inventory>();
        flyingSwordPrefab = GameObject.Find("FlyingSwordPrefab");
        directionRecorder = GetComponent<DirectionRecorder>();
        healthManager = GetComponent<HealthManager>();
    }

    public void TryThrowFlyingSword()
    {
        if (inventory.flying_sword_active || !healthManager.FullHealth())
        {
            return;
        }
        inventory.flying_sword_active = true;

        GameObject flyingSword = Instantiate(flyingSwordPrefab, transform.position, Quaternion.identity);
        // No thrower is passed, so the sword is not tied back to the player.
        flyingSword.GetComponent<IProjectileInitable>().InitProjectile(directionRecorder.h_axis, directionRecorder.v_axis, null);
        AudioSource.PlayClipAtPoint(flying_sword_sound_clip, Camera.main.transform.position);

    }
}
