/*
 * Key 1 toggles a cheat mode. Turning it on raises bombs, keys, rupees and health to a large value
 * and grants the bomb. Turning it off resets health to 5 and leaves the inventory as it is.
 */
using UnityEngine;

public class Cheater : MonoBehaviour
{
    Inventory inventory;
    DamageTaker damageTaker;
    HealthManager healthManager;
    // Start is called before the first frame update
    void Start()
    {
        inventory = GetComponent<Inventory>();
        damageTaker = GetComponent<DamageTaker>();
        healthManager = GetComponent<HealthManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            // The cheating flag on DamageTaker picks the branch, so each press flips the mode.
            if(!damageTaker.cheating) {

                damageTaker.cheating = true;

                inventory.bomb_count = 114514;
                inventory.has_alt_weapon = true;
                inventory.has_bomb = true;
                healthManager.SetHealth(114514);
                inventory.KeyCount = 114514;
                inventory.rupee_count = 114514;
            }
            else
            {
                damageTaker.cheating = false;
                healthManager.SetHealth(5);
                return;
            
            }
           
        }
    }
}
