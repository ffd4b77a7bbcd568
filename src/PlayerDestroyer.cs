/*
 * Destroy reloads the active scene by name, which restarts the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerDestroyer : MonoBehaviour, IDestroyable
{

    public IEnumerator Destroy()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        yield break;
    }
}
