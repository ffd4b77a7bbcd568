// Stand-in for the Unity engine, written from what the scripts call: an Animator that plays the
// states the host fills in, with their exit behaviours, animation events and children, some moved.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo { }

    public class ScriptableObject : Object { }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>One state, started by the trigger of its name (filled by the host).</summary>
    public class AnimatorState
    {
        public float length;
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        public List<(float time, string method)> events = new List<(float, string)>();
        public List<string> activeChildren = new List<string>();
        /// <summary>Children its clip moves, from one local position to another over its length.</summary>
        public List<(string child, Vector3 from, Vector3 to)> moves = new List<(string, Vector3, Vector3)>();
    }

    /// <summary>Stands in for the animation controller asset; clones share it.</summary>
    public class RuntimeAnimatorController : Object
    {
        public Dictionary<string, AnimatorState> states = new Dictionary<string, AnimatorState>();
        /// <summary>The state played when the Animator first runs, if any.</summary>
        public AnimatorState entry;

        public AnimatorState AddState(string trigger, float length, params StateMachineBehaviour[] exitBehaviours)
        {
            var state = new AnimatorState { length = length };
            state.behaviours.AddRange(exitBehaviours);
            states[trigger] = state;
            return state;
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1;
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        internal AnimatorState playing;
        internal float stateTime;
        bool entered;

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var v) ? v : 0;

        public void SetTrigger(string name)
        {
            // Here a trigger at once plays the state stored under its name, ending the current one
            // first, whereas Unity sets a parameter that a transition later consumes. A name with
            // no state is silently ignored.
            if (runtimeAnimatorController == null || !runtimeAnimatorController.states.TryGetValue(name, out var state)) return;
            Play(state);
        }

        void Play(AnimatorState state)
        {
            entered = true;
            if (playing != null) End();
            playing = state;
            stateTime = 0;
            ShowChildren(true);
        }

        public void Rebind()
        {
            ShowChildren(false);
            playing = null;
        }

        void ShowChildren(bool show)
        {
            foreach (var child in playing?.activeChildren ?? new List<string>())
                transform.Find(child)?.gameObject.SetActive(show);
        }

        void End()
        {
            var state = playing;
            ShowChildren(false);
            playing = null;
            foreach (var behaviour in state.behaviours)
            {
                try
                {
                    // Exit behaviours always get an empty AnimatorStateInfo and layer 0 here,
                    // while Unity passes the state's real info and layer.
                    behaviour.OnStateExit(this, default, 0);
                }
                catch (System.Exception e)
                {
                    StandIn.LogException(e);
                }
            }
        }

        internal void Step(float dt)
        {
            if (!entered && enabled && runtimeAnimatorController?.entry != null) Play(runtimeAnimatorController.entry);
            // A speed at or below zero halts the state here; in Unity a negative speed plays it
            // backwards.
            if (playing == null || !enabled || speed <= 0) return;
            var state = playing;
            float from = stateTime;
            stateTime += dt * speed;
            bool ending = stateTime >= state.length;
            foreach (var (child, start, end) in state.moves)
                if (transform.Find(child) is Transform moved) moved.localPosition = Vector3.Lerp(start, end, stateTime / state.length);
            foreach (var (time, method) in state.events)
                if (time >= from && (time < stateTime || ending))
                    foreach (var script in gameObject.GetComponents<MonoBehaviour>()) StandIn.Send(script, method);
            if (ending && playing == state) End();
        }
    }
}
