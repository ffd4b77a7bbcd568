/*
 * Any collider tagged "bullet" that enters this trigger is removed through its BulletDestoyer.
 */
using UnityEngine;

public class ShieldCollider : MonoBehaviour
{
    
    void OnTriggerEnter(Collider other) {
        if (other.tag == "bullet") {
            other.GetComponent<BulletDestoyer>().Destroy();
        }
    }
}
