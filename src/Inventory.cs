/*
 * Holds player state that other components read and write. Setting attacking stops
 * ArrowKeyMovement's animation and velocity updates, and stunning stops its velocity writes. The
 * key count is private and changes only through KeyCount, whose setter pushes each new value to an
 * optional CustomUIDisplayer.
 */
using UnityEngine;


public class Inventory : MonoBehaviour
{
    public int max_weapons = 3;
    private CustomUIDisplayer customUIDisplayer;
    public int rupee_count;
    private int key_count;
    public int bomb_count;
    public bool has_alt_weapon;
    public bool has_bomb;
    public bool has_bow;
    public bool has_boomerang;
    public bool static_sword_active;
    public bool flying_sword_active;
    public weapons current_weapon;
    public bool attacking;
    public bool stunning;
    public bool boomerang_thrown;

    // Start is called before the first frame update
    void Start()
    {
        customUIDisplayer = GetComponent<CustomUIDisplayer>();
        customUIDisplayer?.SetKey(key_count.ToString());
    }

    /// <summary>
    /// Door unlockers spend keys through this setter, so the UI updates on every change.
    /// </summary>
    public int KeyCount
    {
        get { return key_count; }
        set
        {
            key_count = value;
            customUIDisplayer?.SetKey(key_count.ToString());
        }
    }

    public void ResetAttacking()
    {
        Debug.Log("Attacking reset");
        attacking = false;
    }

    public void PrintSwinging()
    {
        Debug.Log("Swinging");
    }
}
