// Stand-in for the Unity engine: Animator (named states with a length, parameters, bool transitions and animation events).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        class State
        {
            public string name, speedParameter;
            public float length;
            public bool loop;
            public AnimationEvent[] events;
        }

        class Transition
        {
            public string parameter, toState;
            public bool value;
        }

        List<State> states = new List<State>();
        List<Transition> transitions = new List<Transition>();
        public string defaultState;
        public float speed = 1;

        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] State current;
        [NonSerialized] float time;
        [NonSerialized] bool fresh;   // just played: an event at the start time still fires

        // Host side: what the animator controller would hold.
        public void AddState(string name, float length, bool loop = false, string speedParameter = null, params AnimationEvent[] events)
        {
            states.Add(new State { name = name, length = length, loop = loop, speedParameter = speedParameter, events = events });
        }

        public void AddTransition(string boolParameter, bool value, string toState)
        {
            transitions.Add(new Transition { parameter = boolParameter, value = value, toState = toState });
        }

        public string CurrentState { get { return current == null ? null : current.name; } }

        // Names like "Base Layer.X" mean state "X".
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            string n = stateName.Substring(stateName.LastIndexOf('.') + 1);
            State s = states.Find(x => x.name == n);
            if (s == null) { Debug.LogWarning("Animator.Play: state " + stateName + " could not be found"); return; }
            current = s;
            time = normalizedTime * s.length;
            fresh = true;
        }

        /// <summary>
        /// Unity weighs transitions during its update, from their source state, and blends into the
        /// target. Here a changed bool jumps at once from whatever state is current, and setting
        /// the same value again fires nothing.
        /// </summary>
        public void SetBool(string name, bool value)
        {
            bool old = GetBool(name);
            bools[name] = value;
            if (old == value) return;
            foreach (Transition t in transitions.ToArray())
                if (t.parameter == name && t.value == value) Play(t.toState, 0, 0f);
        }

        /// <summary>
        /// A parameter that was never set reads as false or zero with no message, where Unity warns
        /// that the parameter does not exist.
        /// </summary>
        public bool GetBool(string name) { bool v; bools.TryGetValue(name, out v); return v; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { float v; floats.TryGetValue(name, out v); return v; }

        public void Rebind()
        {
            bools.Clear();
            floats.Clear();
            current = null;
            if (defaultState != null) Play(defaultState, 0, 0f);
        }

        // Called once a frame while enabled and active: advances the state and sends the events it passes.
        internal void Advance(float dt)
        {
            if (current == null)
            {
                if (defaultState == null) return;
                Play(defaultState, 0, 0f);
            }
            State s = current;
            float d = dt * speed * (s.speedParameter != null ? GetFloat(s.speedParameter) : 1f);
            if (d == 0) return;
            float from = time, to = time + d;
            if (!s.loop) to = Mathf.Clamp(to, 0, s.length);
            bool withStart = fresh;
            fresh = false;
            foreach (AnimationEvent e in s.events)
            {
                // Every occurrence of the event time between from and to (once per cycle for a loop).
                float t = e.time;
                if (s.loop && s.length > 0) t += s.length * Mathf.Floor((Math.Min(from, to) - e.time) / s.length);
                for (; t <= Math.Max(from, to); t += s.length)
                {
                    bool passed = d > 0 ? (t > from || withStart && t == from) && t <= to : (t < from || withStart && t == from) && t >= to;
                    if (passed) Send(e.functionName);
                    if (current != s || !s.loop || s.length <= 0) break;
                }
                if (current != s) return;
            }
            time = s.loop && s.length > 0 ? Mathf.Repeat(to, s.length) : to;
        }

        /// <summary>
        /// A function name that no script on the object has is skipped silently, where Unity logs
        /// that the animation event has no receiver.
        /// </summary>
        void Send(string functionName)
        {
            foreach (Component c in go.components.ToArray())
                Engine.Send(c, functionName);
        }
    }
}
