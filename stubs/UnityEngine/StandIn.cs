// Stand-in for the Unity engine, written from what the scripts call: the frame loop and the host
// calls (StandIn) that the example and the tests use in place of the engine's player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class StandIn
    {
        public const float FrameTime = 1f / 60;
        const float Eps = 1e-3f;

        /// <summary>The names of the clips played, in order.</summary>
        public static readonly List<string> Sounds = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        internal static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();
        static readonly HashSet<Rigidbody> resting = new HashSet<Rigidbody>();
        static readonly Dictionary<(Type, string, int), MethodInfo> messages = new Dictionary<(Type, string, int), MethodInfo>();
        internal static double now;
        internal static int frame;
        internal static bool inFrame;
        internal static string pendingScene;

        internal class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
        }

        public static void Hold(KeyCode key)
        {
            if (!held.ContainsKey(key)) held[key] = frame + 1;
        }

        public static void Release(KeyCode key) => held.Remove(key);

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Reset()
        {
            foreach (var o in objects.ToList()) MarkDestroyed(o);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            held.Clear();
            destroyQueue.Clear();
            contacts.Clear();
            Sounds.Clear();
            Physics.ignored.Clear();
            SceneManager.Reset();
            now = 0;
            frame = 0;
            inFrame = false;
            pendingScene = null;
            Application.targetFrameRate = -1;
            QualitySettings.vSyncCount = 1;
        }

        public static void Frame()
        {
            inFrame = true;
            frame++;
            now = frame * (double)FrameTime;
            try
            {
                foreach (var o in objects.ToList()) AwakeObject(o);
                foreach (var b in Behaviours().Where(b => b.awoken && !b.started && b.enabled))
                {
                    b.started = true;
                    Send(b, "Start");
                }
                // Physics steps once a frame, before Update, and no FixedUpdate or LateUpdate is
                // sent, while Unity steps physics on its own fixed timestep and calls both.
                PhysicsStep();
                foreach (var b in Behaviours().Where(b => b.started && b.enabled)) Send(b, "Update");
                foreach (var i in invokes.Where(i => now >= i.due - 1e-6).ToList())
                {
                    invokes.Remove(i);
                    Send(i.owner, i.method);
                }
                foreach (var c in coroutines.ToList())
                    if (!c.done && c.waitFor == null && frame >= c.resumeFrame && now >= c.resumeTime - 1e-6) Step(c);
                foreach (var a in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Animator>()).ToList())
                    if (!a.destroyed && a.gameObject.activeInHierarchy) a.Step(FrameTime);
                // No OnDestroy message is sent for anything destroyed here, unlike Unity.
                foreach (var o in destroyQueue.ToList())
                {
                    destroyQueue.Remove(o);
                    if (o is GameObject go)
                    {
                        go.transform.parentTransform?.children.Remove(go.transform);
                        MarkDestroyed(go);
                    }
                    else if (o is Component c && !c.destroyed)
                    {
                        c.gameObject.components.Remove(c);
                        MarkDestroyed(c);
                    }
                }
                coroutines.RemoveAll(c => c.done);
            }
            finally
            {
                inFrame = false;
            }
            if (pendingScene != null) LoadPendingScene();
        }

        /// <summary>Behaviours still alive on active objects, in creation order, taken before the
        /// calls so that what the calls make waits for the next frame.</summary>
        static IEnumerable<MonoBehaviour> Behaviours() =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList()
                .Where(b => !b.destroyed && b.gameObject.activeInHierarchy);

        internal static void LoadPendingScene()
        {
            var name = pendingScene;
            pendingScene = null;
            // Every object is destroyed; nothing like Unity's DontDestroyOnLoad keeps one across
            // the load.
            foreach (var o in objects.ToList()) MarkDestroyed(o);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            contacts.Clear();
            destroyQueue.Clear();
            SceneManager.Loaded(name);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj)) destroyQueue.Add(obj);
        }

        static void MarkDestroyed(Object obj)
        {
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (var child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
                foreach (var c in go.components) MarkDestroyed(c);
            }
            else if (obj is MonoBehaviour b)
            {
                foreach (var c in coroutines.Where(c => c.owner == b)) c.done = true;
                invokes.RemoveAll(i => i.owner == b);
            }
        }

        /// <summary>Objects made during a frame wake at once; those the host builds, at the start
        /// of the next frame.</summary>
        internal static void AwakeTree(GameObject go)
        {
            if (!inFrame) return;
            AwakeObject(go);
            foreach (var child in go.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        static void AwakeObject(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
        }

        /// <summary>Calls the method of that name on the most derived type that has it.</summary>
        internal static void Send(MonoBehaviour target, string method, object arg = null)
        {
            // The parameter count must match, so a handler such as OnCollisionEnter written
            // without its parameter is never called here, though Unity calls it.
            int count = arg == null ? 0 : 1;
            var key = (target.GetType(), method, count);
            if (!messages.TryGetValue(key, out var info))
            {
                for (var t = target.GetType(); info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == count);
                messages[key] = info;
            }
            if (info == null || target.destroyed) return;
            try
            {
                info.Invoke(target, count == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        /// <summary>As the engine does with a script's error: it is written to standard error and
        /// the frame goes on.</summary>
        internal static void LogException(Exception e) => Console.Error.WriteLine(e);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next wait. A nested one that ends without waiting
        /// lets its parent go on from the next frame.</summary>
        static void Step(Coroutine c)
        {
            var startedNow = new HashSet<IEnumerator>();
            while (!c.done)
            {
                if (c.stack.Count == 0)
                {
                    c.done = true;
                    foreach (var waiting in coroutines.Where(w => w.waitFor == c && !w.done).ToList())
                    {
                        waiting.waitFor = null;
                        Step(waiting);
                    }
                    return;
                }
                var top = c.stack.Peek();
                c.resumeFrame = frame + 1;
                c.resumeTime = 0;
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    // The coroutine that threw ends.
                    LogException(e);
                    c.stack.Clear();
                    continue;
                }
                if (!more)
                {
                    c.stack.Pop();
                    if (startedNow.Contains(top) && c.stack.Count > 0) return;
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds wait:
                        c.resumeTime = now + wait.seconds;
                        return;
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        startedNow.Add(nested);
                        continue;
                    case Coroutine other:
                        if (!other.done) c.waitFor = other;
                        return;
                    default:
                        // Any other yielded value, null included, resumes next frame; Unity's
                        // special yields such as WaitForEndOfFrame get no timing of their own
                        // here.
                        return;
                }
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var clone = CloneTree(original, null, map);
            clone.name = original.name + "(Clone)";
            // The clone's root is always active, whereas Unity's Instantiate keeps the original's
            // active state.
            clone.active = true;
            foreach (var pair in map)
                if (pair.Key is Component source && !(source is Transform))
                    CopyFields(source, pair.Value, map);
            return clone;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localScale = source.transform.localScale;
            go.transform.rotation = source.transform.rotation;
            if (parent != null)
            {
                go.transform.parentTransform = parent;
                parent.children.Add(go.transform);
            }
            foreach (var c in source.components.Skip(1).Where(c => !c.destroyed))
                map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType()));
            foreach (var child in source.transform.children.ToList()) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Copies the serialized fields: public ones and [SerializeField] ones, not
        /// events, delegates or statics.</summary>
        static void CopyFields(object source, object target, Dictionary<Object, Object> map)
        {
            for (var t = source.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized && Serialized(f.FieldType))
                        f.SetValue(target, CopyValue(f.GetValue(source), map));
        }

        static bool Serialized(Type t)
        {
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
                || (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o:
                    return map.TryGetValue(o, out var mapped) ? mapped : o;
                case Array a:
                    var array = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                    return array;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(CopyValue(item, map));
                    return copy;
                default:
                    // An instance of a [Serializable] class is shared by reference with the
                    // original, where Unity gives the clone its own copy.
                    return value;
            }
        }

        static void PhysicsStep()
        {
            var live = objects.Where(o => o.activeInHierarchy).ToList();
            resting.Clear();
            foreach (var rb in live.SelectMany(o => o.GetComponents<Rigidbody>()).ToList())
            {
                if (!rb.isKinematic)
                {
                    if (rb.velocity == Vector3.zero && rb.force == Vector3.zero) resting.Add(rb);
                    // No gravity is applied; Unity pulls rigidbodies down by default.
                    rb.velocity += rb.force * (FrameTime / rb.mass);
                    rb.velocity *= Mathf.Clamp01(1 - rb.drag * FrameTime);
                    if (rb.constraints == RigidbodyConstraints.FreezePositionZ) rb.velocity.z = 0;
                    rb.transform.position += rb.velocity * FrameTime;
                }
                rb.force = Vector3.zero;
            }
            var colliders = live.SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled).ToList();
            var current = new Dictionary<(Collider, Collider), bool>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    Rigidbody bodyA = Body(a), bodyB = Body(b);
                    if ((bodyA is null && bodyB is null) || ReferenceEquals(bodyA, bodyB)) continue;
                    if (Physics.ignored.Contains((a.gameObject.layer, b.gameObject.layer))) continue;
                    Vector3 pa = a.transform.position, pb = b.transform.position;
                    // Only overlap in x and y counts, on axis-aligned boxes: z and rotation are
                    // ignored, unlike Unity's 3D physics.
                    float ox = Half(a).x + Half(b).x - Mathf.Abs(pa.x - pb.x);
                    float oy = Half(a).y + Half(b).y - Mathf.Abs(pa.y - pb.y);
                    if (ox < -Eps || oy < -Eps) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    current[(a, b)] = trigger;
                    if (!trigger && ox > Eps && oy > Eps)
                        PushApart(Dynamic(bodyA), Dynamic(bodyB), ox < oy
                            ? new Vector3(pa.x < pb.x ? -ox : ox, 0, 0)
                            : new Vector3(0, pa.y < pb.y ? -oy : oy, 0));
                }
            foreach (var pair in current)
            {
                bool known = contacts.TryGetValue(pair.Key, out bool was);
                if (known && was != pair.Value) Deliver(pair.Key, was, "Exit");
                if (!known || was != pair.Value) Deliver(pair.Key, pair.Value, "Enter");
                if (pair.Value || !Asleep(pair.Key)) Deliver(pair.Key, pair.Value, "Stay");
            }
            foreach (var pair in contacts)
                if (!current.ContainsKey(pair.Key)) Deliver(pair.Key, pair.Value, "Exit");
            contacts = current;
        }

        static Vector2 Half(BoxCollider c) =>
            new Vector2(Mathf.Abs(c.size.x * c.transform.localScale.x) / 2, Mathf.Abs(c.size.y * c.transform.localScale.y) / 2);

        static Rigidbody Body(Component c)
        {
            for (var t = c.transform; t != null; t = t.parent)
                if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
            return null;
        }

        static Rigidbody Dynamic(Rigidbody rb) => rb is null || rb.isKinematic ? null : rb;

        /// <summary>A solid pair sleeps, and gets no Stay, when each non-kinematic body in it was at
        /// rest as the step began and nothing pushed it.</summary>
        static bool Asleep((Collider, Collider) pair)
        {
            var bodies = new[] { Dynamic(Body(pair.Item1)), Dynamic(Body(pair.Item2)) }.Where(b => b != null).ToList();
            return bodies.Count > 0 && bodies.All(resting.Contains);
        }

        /// <summary>Moves the non-kinematic bodies out along the axis of least overlap; push is
        /// the way the first one goes.</summary>
        static void PushApart(Rigidbody a, Rigidbody b, Vector3 push)
        {
            // Two dynamic bodies share the push equally whatever their masses, and Push only
            // zeroes velocity along it, with no bounce or friction as Unity's physics would give.
            float shareA = b is null ? 1 : a is null ? 0 : 0.5f;
            if (a != null) Push(a, push * shareA);
            if (b != null) Push(b, push * (shareA - 1));
        }

        static void Push(Rigidbody rb, Vector3 push)
        {
            resting.Remove(rb);
            rb.transform.position += push;
            if (push.x * rb.velocity.x < 0) rb.velocity.x = 0;
            if (push.y * rb.velocity.y < 0) rb.velocity.y = 0;
        }

        static void Deliver((Collider, Collider) pair, bool trigger, string phase)
        {
            Deliver(pair.Item1, pair.Item2, trigger, phase);
            Deliver(pair.Item2, pair.Item1, trigger, phase);
        }

        /// <summary>Disabled behaviours get these messages too; inactive objects get none.</summary>
        static void Deliver(Collider self, Collider other, bool trigger, string phase)
        {
            if (self.destroyed || !self.gameObject.activeInHierarchy) return;
            object arg = trigger ? other : new Collision { collider = other };
            foreach (var b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(b, (trigger ? "OnTrigger" : "OnCollision") + phase, arg);
        }
    }
}
