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

    /// <summary>The main dungeon with its wandering stalfos held where it stands, for jobs that
    /// it would only get in the way of.</summary>
    public static void LoadQuiet()
    {
        Load("Scene");
        Find<StalfosMovement>("Stalfos").moving = false;
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>The layout's stalfos held still at the given spot.</summary>
    public static GameObject StalfosAt(float x, float y)
    {
        var stalfos = Find("Stalfos");
        stalfos.GetComponent<StalfosMovement>().moving = false;
        stalfos.transform.position = new Vector3(x, y, 0);
        return stalfos;
    }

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

static class Scripts
{
    /// <summary>Sets a serialized private field, as the engine's scene file would.</summary>
    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>Walks the player to (x, y), y first, and throws the way given whenever it is free,
    /// until the target is gone; hits may knock the player off the spot meanwhile.</summary>
    public static void ThrowAt(GameObject player, GameObject target, float x, float y, KeyCode face)
    {
        var inventory = player.GetComponent<Inventory>();
        for (int i = 0; i < 3600 && target; i++)
        {
            var at = player.transform.position;
            var key = Mathf.Abs(at.y - y) > 0.1f ? (at.y < y ? KeyCode.UpArrow : KeyCode.DownArrow)
                : Mathf.Abs(at.x - x) > 0.1f ? (at.x < x ? KeyCode.RightArrow : KeyCode.LeftArrow) : KeyCode.None;
            if (inventory.stunning || inventory.attacking || inventory.boomerang_thrown) StandIn.Frame();
            else if (key != KeyCode.None) Host.Tap(key);
            else
            {
                Host.Tap(face);
                Host.Tap(KeyCode.Z);
            }
        }
    }

    /// <summary>Holds keys frame by frame until the player's collider turns into a trigger (a door
    /// slide has begun) and then back; gives the player's x and y at the two ends.</summary>
    public static (Vector3 from, Vector3 to) Slide(GameObject player, KeyCode key)
    {
        var collider = player.GetComponent<Collider>();
        StandIn.Hold(key);
        for (int i = 0; i < 120 && !collider.isTrigger; i++) StandIn.Frame();
        StandIn.Release(key);
        var from = player.transform.position;
        for (int i = 0; i < 120 && collider.isTrigger; i++) StandIn.Frame();
        return (from, player.transform.position);
    }
}
