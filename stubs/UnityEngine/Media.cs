// Stand-in for the Unity engine, written from what the scripts call: art, sound, camera, input,
// time and settings, with no device behind them.
using System;

namespace UnityEngine
{
    public class AudioClip : Object { public AudioClip(string name = null) { this.name = name; } }
    public class Sprite : Object { public Sprite(string name = null) { this.name = name; } }
    public class Material : Object { public Color color = new Color(1, 1, 1, 1); }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Records the clip's name in StandIn.Sounds.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip != null) StandIn.Sounds.Add(clip.name);
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public bool flipX;
    }

    public class MeshRenderer : Component { public Material material = new Material(); }
    public class MeshFilter : Component { public Mesh mesh; }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var o in StandIn.objects)
                    if (o.tag == "MainCamera" && o.activeInHierarchy && o.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine(message);
    }

    public static class Application { public static int targetFrameRate = -1; }
    public static class QualitySettings { public static int vSyncCount = 1; }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;
        /// <summary>
        /// Only stores the values: nothing is resized, and width and height stay 0 until this is
        /// called, while Unity reports the real window size.
        /// </summary>
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public static class Time
    {
        public static float time => (float)StandIn.now;
        /// <summary>
        /// Each frame is a fixed 1/60 s here, where Unity's deltaTime follows real frame time.
        /// </summary>
        public static float deltaTime => StandIn.FrameTime;
    }

    public enum KeyCode { None, Space, Escape, Alpha1, Alpha4, Q, R, X, Z, UpArrow, DownArrow, LeftArrow, RightArrow }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => StandIn.held.TryGetValue(key, out int frame) && frame == StandIn.frame;

        public static float GetAxisRaw(string axis) => axis == "Horizontal"
            ? Held(KeyCode.RightArrow) - Held(KeyCode.LeftArrow)
            : axis == "Vertical" ? Held(KeyCode.UpArrow) - Held(KeyCode.DownArrow) : throw new ArgumentException(axis);

        /// <summary>
        /// No smoothing is applied here, unlike Unity's GetAxis.
        /// </summary>
        public static float GetAxis(string axis) => GetAxisRaw(axis);

        static int Held(KeyCode key) => StandIn.held.ContainsKey(key) ? 1 : 0;
    }
}
