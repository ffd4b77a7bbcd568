using UnityEngine;

public class DamageDisabler : MonoBehaviour
{
    private DamageStunTrigger damageStunTrigger;
    // Start is called before the first frame update
    void Start()
    {
        damageStunTrigger = GetComponent<DamageStunTrigger>();
    }

    /// <summary>
    /// Needs Start to have run, or the DamageStunTrigger reference is still null.
    /// </summary>
    public void DamageDisableStart()
    {
        damageStunTrigger.Disable();
    }

    public void DamageDisableEnd()
    {
        damageStunTrigger.Enable();
    }

}
