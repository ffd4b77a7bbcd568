/*
 * Pressing the 4 key loads the scene named Custom, or the scene named Scene when in_custom is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwitcher : MonoBehaviour
{
    public bool in_custom;
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            if (!in_custom)
            {
                SceneManager.LoadScene("Custom");
            }
            else
            {
                SceneManager.LoadScene("Scene");
            }
        }
    }
}
