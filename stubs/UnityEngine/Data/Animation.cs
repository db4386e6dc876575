// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string stateName;
        internal float startTime;

        // Without clips each state lasts one second, as an empty state does.
        public float length { get { return 1f; } }
        public float normalizedTime { get { return stateName == null ? 0 : (Time.time - startTime) / length; } }
        public bool IsName(string name) { return stateName != null && (stateName == name || stateName.EndsWith("." + name)); }
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    // No controller asset: parameters are kept by name, Play switches the current state (leaving the
    // old one calls its behaviours' OnStateExit), and each behaviour type asked for is made once.
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        [NonSerialized] readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        [NonSerialized] AnimatorStateInfo current;

        public void Play(string stateName)
        {
            if (current.stateName != null && current.stateName != stateName)
                foreach (StateMachineBehaviour b in behaviours.ToArray())
                    b.OnStateExit(this, current, 0);
            current.stateName = stateName;
            current.startTime = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return current; }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (StateMachineBehaviour b in behaviours)
                if (b is T) return (T)b;
            T made = (T)Activator.CreateInstance(typeof(T), true);
            made.name = typeof(T).Name;
            behaviours.Add(made);
            return made;
        }

        T Get<T>(string name)
        {
            object v;
            return parameters.TryGetValue(name, out v) && v is T ? (T)v : default(T);
        }

        public void SetBool(string name, bool value) { parameters[name] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetFloat(string name, float value) { parameters[name] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
    }

    // Plays until stopped (a looping system); particles are not simulated.
    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;

        public float emissionRate = 10f;
        public bool isPlaying { get { return playing; } }

        public void Play() { playing = true; }
        public void Stop() { playing = false; }
    }
}
