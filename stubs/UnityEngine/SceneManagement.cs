// Stand-in for the Unity engine, written from what the scripts call: scene loading, interface
// texts and images, and the attribute and delegate namespaces the scripts name.
namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene { public string name; }

    public static class SceneManager
    {
        /// <summary>Raised once a scene is loaded; the host builds the scene's objects here.</summary>
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

        internal static string active = "";

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>Within a frame it takes effect at the end of that frame, else at once.</summary>
        public static void LoadScene(string name)
        {
            StandIn.pendingScene = name;
            if (!StandIn.inFrame) StandIn.LoadPendingScene();
        }

        internal static void Loaded(string name)
        {
            active = name;
            sceneLoaded?.Invoke(GetActiveScene(), LoadSceneMode.Single);
        }

        internal static void Reset() { sceneLoaded = null; active = ""; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Sprite sprite; }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field)]
    public class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}
