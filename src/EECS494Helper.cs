/*
 * Sets a 60 fps target and turns off vsync in Awake, since Unity ignores targetFrameRate while
 * vsync is on.
 */
using UnityEngine;

public class EECS494Helper : MonoBehaviour
{

    void Awake()
    {
        ConfigureGame();
    }

    /** Application framerate and vsync. */
    private void ConfigureGame()
    {
        Debug.Log("Setting desired framerate to 60fps. Disabling vsync.");
        Application.targetFrameRate = 60;
        QualitySettings.vSyncCount = 0;
    }
}
