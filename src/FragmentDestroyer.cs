/*
 * DestroyFragment removes this game object and does nothing else.
 */
using UnityEngine;

public class FragmentDestroyer : MonoBehaviour
{
    public void DestroyFragment()
    {
        Destroy(gameObject);
    }
}
