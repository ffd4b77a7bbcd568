using UnityEngine;

/** Sends clamp signals up a level to blade trap controller. This allows two different blade trap colliders to trigger the same blade trap. */
public class BladeColliderController : MonoBehaviour
{
    public string position = "up";
    BladeTrapController bladeTrapController;
    // Start is called before the first frame update
    void Start()
    {
        bladeTrapController = transform.parent.GetComponent<BladeTrapController>();
    }

    /// <summary>
    /// Every collider staying in the trigger counts, not only the player.
    /// </summary>
    private void OnTriggerStay(Collider other)
    {
        bladeTrapController.TryClamp(position);
    }
}
