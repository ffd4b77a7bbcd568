/*
 * Handles alt-weapon input and display. Space cycles to the next owned weapon and refreshes the
 * label; Z fires whichever of bow, bomb or boomerang is selected. Both keys need has_alt_weapon,
 * and Collector also calls UpdateWeaponUI when the first alt weapon is picked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponControl : MonoBehaviour
{
    Inventory inventory;
    BowShooter bowShooter;

    BombWeapon bombWeapon;

    BoomerangThrower boomerangThrower;

    public Text weapon_display;

    // Start is called before the first frame update
    void Start()
    {
        inventory = GetComponent<Inventory>();
        bowShooter = GetComponent<BowShooter>();
        bombWeapon = GetComponent<BombWeapon>();
        boomerangThrower = GetComponent<BoomerangThrower>();
        weapon_display.text = "Alt: None(Z)";
    }


    public void ChangeAltWeapon()
    {
        // Capping the search at 10 steps ends it even if no weapon flag is set; current_weapon
        // then stays at the last slot tried.
        int attempt_counter = 0; // don't increment forever
        while(attempt_counter < 10)
        {
            attempt_counter++;
            inventory.current_weapon++;

            // Stepping past max_weapons wraps back to bow.
            if((int)inventory.current_weapon >= inventory.max_weapons)
            {
                inventory.current_weapon = weapons.bow;
            }

            if(inventory.current_weapon == weapons.bow)
            {
                if (!inventory.has_bow)
                { continue; } // move to next slot
            }

            if (inventory.current_weapon == weapons.bomb)
            {
                if (!inventory.has_bomb)
                { continue; } // move to next slot
            }
            if (inventory.current_weapon == weapons.boomerang)
            {
                if (!inventory.has_boomerang)
                { continue; } // move to next slot
            }

            // Reached only when the slot is owned.
            break;

        }
    }

    public void UpdateWeaponUI()
    {
        // Any other value leaves the label unchanged.
        if (inventory.current_weapon == weapons.bow)
        {
            weapon_display.text = "Alt: Bow(Z)";

        }else if (inventory.current_weapon == weapons.bomb)
        {
            weapon_display.text = "Alt: Bombs(Z)";

        }else if (inventory.current_weapon == weapons.boomerang)
        {
            weapon_display.text = "Alt: Rang(Z)";
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && inventory.has_alt_weapon)
        {
            ChangeAltWeapon();
            UpdateWeaponUI();
        }

        // Each weapon method runs its own checks, so a press can do nothing.
        if (Input.GetKeyDown(KeyCode.Z) && inventory.has_alt_weapon)
        {
            if (inventory.current_weapon == weapons.bow)
            {
                bowShooter.TryFireArrow();
            }else if (inventory.current_weapon == weapons.bomb)
            {
                bombWeapon.DropBomb();
            }else if(inventory.current_weapon == weapons.boomerang)
            {
                boomerangThrower.TryThrowBoomerang();
            }

        }

        
    }
}
