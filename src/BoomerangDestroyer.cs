/*
 * Destroy raises Destroyed and then destroys this game object; Unity's null check on this returns
 * early once the component is already destroyed.
 */
using UnityEngine;

public class BoomerangDestroyer : MonoBehaviour
{
    public event System.Action Destroyed;
    
    public void Destroy()
    {
        if (this == null)
        {
            return;
        }

        if (gameObject != null)
        {
            // Invoke callbacks if destroyed
            Destroyed?.Invoke();

            Destroy(gameObject);
        }
    }
}
