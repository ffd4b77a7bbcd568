using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Starts a test from the example's layout of a scene, as the game starts: the layout's
/// scripts wake and start in the first frame that the test runs.</summary>
static class Host
{
    public static void Load(string scene)
    {
        StandIn.Reset();
        SceneManager.sceneLoaded += Scenes.Build;
        SceneManager.LoadScene(scene);
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    public static void Tap(KeyCode key)
    {
        StandIn.Hold(key);
        StandIn.Frame();
        StandIn.Release(key);
    }

    public static void Hold(KeyCode key, float seconds)
    {
        StandIn.Hold(key);
        StandIn.Run(seconds);
        StandIn.Release(key);
    }
}
