/*
 * Applies pickups the player touches, chosen by the pickup's tag. Each pickup updates Inventory or
 * HealthManager, is destroyed and plays its own sound at the camera. The first alt weapon picked
 * up is also selected and shown through WeaponControl.
 */
using UnityEngine;

public class Collector : MonoBehaviour
{
    public AudioClip heart_collection_sound_clip;
    public AudioClip rupee_collection_sound_clip;
    public AudioClip bomb_collection_sound_clip;
    public AudioClip key_collection_sound_clip;
    public AudioClip bow_collection_sound_clip;
    public AudioClip boomerang_collection_sound_clip;
    public AudioClip triforce_collection_sound_clip;

    Inventory inventory;

    HealthManager healthManager;

    WeaponControl player_weapon_control;

    // Start is called before the first frame update
    void Start()
    {
        inventory = GetComponent<Inventory>();
        // A missing Inventory is only logged; any later pickup that needs it will fail.
        if(inventory == null)
        {
            Debug.LogWarning("No inventory");
        }
        healthManager = GetComponent<HealthManager>();
        player_weapon_control = GetComponent<WeaponControl>();
    }

    private void OnTriggerEnter(Collider other)
    {
        GameObject pickup = other.gameObject;
        if(pickup.tag == "collectible_heart")
        {
            // Health rises only below full, but the heart is consumed either way.
            if(!healthManager.FullHealth())
            {
                healthManager.AlterHealth(1f);
            }
            Destroy(pickup);
            AudioSource.PlayClipAtPoint(heart_collection_sound_clip, Camera.main.transform.position);
        }
        else if (pickup.tag == "rupee")
        {
            inventory.rupee_count += 1;
            Destroy(pickup);
            AudioSource.PlayClipAtPoint(rupee_collection_sound_clip, Camera.main.transform.position);
        }else if (pickup.tag == "collectible_bomb")
        {
            inventory.has_bomb = true;
            inventory.bomb_count += 1;
            // Only the first alt weapon is auto-selected; later weapon pickups leave the current
            // choice alone.
            if(!inventory.has_alt_weapon)
            {
                inventory.has_alt_weapon = true;
                inventory.current_weapon = weapons.bomb;
                player_weapon_control.UpdateWeaponUI();
            }
            Destroy(pickup);
            AudioSource.PlayClipAtPoint(bomb_collection_sound_clip, Camera.main.transform.position);
        }else if (pickup.tag == "key")
        {
            inventory.KeyCount += 1;
            Destroy(pickup);
            AudioSource.PlayClipAtPoint(key_collection_sound_clip, Camera.main.transform.position);
        }
        else if (pickup.tag == "collectible_boomerang")
        {
            inventory.has_boomerang = true;
            if (!inventory.has_alt_weapon)
            {
                inventory.has_alt_weapon = true;
                inventory.current_weapon = weapons.boomerang;
                player_weapon_control.UpdateWeaponUI();
            }
            Destroy(pickup);
            AudioSource.PlayClipAtPoint(boomerang_collection_sound_clip, Camera.main.transform.position);
        }
        else if (pickup.tag == "collectible_bow")
        {
            inventory.has_bow = true;
            if (!inventory.has_alt_weapon)
            {
                inventory.has_alt_weapon = true;
                inventory.current_weapon = weapons.bow;
                player_weapon_control.UpdateWeaponUI();
            }
            Destroy(pickup);
            AudioSource.PlayClipAtPoint(bow_collection_sound_clip, Camera.main.transform.position);
        }
        else if (pickup.tag == "collectible_triforce")
        {
            // The triforce is only removed, with its sound.
            Destroy(pickup);
            AudioSource.PlayClipAtPoint(triforce_collection_sound_clip, Camera.main.transform.position);
        }
    }
}
