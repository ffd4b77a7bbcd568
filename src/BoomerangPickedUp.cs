/*
 * On contact with a player-tagged collider, spawns and starts a pickup animation at the world
 * origin, then removes this pickup.
 */
using UnityEngine;

public class BoomerangPickedUp : MonoBehaviour
{
    public GameObject pickupAnimationPrefab;

    PickupAnimPlayer pickupAnimPlayer;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "player")
        {
            GameObject pa = Instantiate(pickupAnimationPrefab, new Vector3(), Quaternion.identity);
            pa.SetActive(true);
            pickupAnimPlayer = pa.GetComponent<PickupAnimPlayer>();
            pickupAnimPlayer.StartPlaying();
            Destroy(gameObject);
        }
    }
}
