// Stand-in for the Unity engine (not Unity's code): a plain animator with named states, events and behaviours.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimatorController : Object { public List<AnimatorState> states = new List<AnimatorState>(); }

    [Serializable]
    public class AnimatorState
    {
        public string name;
        public float length;
        public List<AnimationEventInfo> events = new List<AnimationEventInfo>();
        public List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
    }

    [Serializable]
    public class AnimationEventInfo { public float time; public string method; }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public int shortNameHash;
        /// <summary>
        /// Matches only the exact state name here; Unity also accepts the full path with the layer
        /// name.
        /// </summary>
        public bool IsName(string n) => n == name;
    }

    public class Animator : Behaviour
    {
        public AnimatorController runtimeAnimatorController;
        AnimatorState cur;
        float t;
        string trigger, edge;
        readonly Dictionary<string, float> nums = new Dictionary<string, float>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly List<string> raised = new List<string>();
        AnimatorState Cur => cur ??= Find("Default", 0);

        public static int StringToHash(string s)
        {
            uint h = 2166136261;
            foreach (char c in s) h = (h ^ c) * 16777619;
            return (int)h;
        }

        /// <summary>
        /// Here the trigger's name is entered as a state name on the next Tick; in Unity a trigger
        /// is a parameter that only fires the transitions set up in the controller.
        /// </summary>
        public void SetTrigger(string n) => trigger = n;
        public void SetBool(string n, bool v)
        {
            if (v && !GetBool(n)) { edge = n; raised.Remove(n); raised.Add(n); }
            bools[n] = v;
        }
        public bool GetBool(string n) => bools.TryGetValue(n, out var v) && v;
        public void SetInteger(string n, int v) => nums[n] = v;
        public int GetInteger(string n) => (int)GetFloat(n);
        public void SetFloat(string n, float v) => nums[n] = v;
        public void SetFloat(string n, float v, float damp, float dt) => nums[n] = Mathf.Lerp(GetFloat(n), v, dt / (damp + dt));
        public float GetFloat(string n) => nums.TryGetValue(n, out var v) ? v : 0;

        /// <summary>
        /// The layer argument is ignored here; Unity reports the state of the given layer.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo
        {
            name = Cur.name, shortNameHash = StringToHash(Cur.name)
        };

        AnimatorState Find(string n, float unknownLength) =>
            runtimeAnimatorController?.states.Find(s => s.name == n) ?? new AnimatorState { name = n, length = unknownLength };

        void Enter(string n, float unknownLength)
        {
            foreach (var b in Cur.behaviours) b.OnStateExit(this, GetCurrentAnimatorStateInfo(0), 0);
            cur = Find(n, unknownLength);
            t = 0;
            foreach (var b in cur.behaviours) b.OnStateEnter(this, GetCurrentAnimatorStateInfo(0), 0);
        }

        // Transitions first (trigger, newly raised bool, a still-true bool from Default, a bool state whose bool fell),
        // then time runs: events after their time, back to Default at the end of a state with a length.
        internal void Tick(float dt)
        {
            string n = trigger, e = edge;
            trigger = edge = null;
            if (n != null) Enter(n, 1);
            else if (e != null) { if (GetBool(e) && Cur.name != e) Enter(e, 0); }
            else if (Cur.name == "Default") { var b = raised.FindLast(GetBool); if (b != null) Enter(b, 0); }
            else if (Cur.length <= 0 && !GetBool(Cur.name)) Enter("Default", 0);
            var s = Cur;
            float prev = t;
            t += dt;
            bool done = s.length > 0 && t >= s.length;
            foreach (var ev in s.events.ToArray())
                if (ev.time >= prev && (done || ev.time < t)) gameObject.SendMessage(ev.method);
            if (done && cur == s) Enter("Default", 0);
        }
    }
}
