// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go == null ? null : go.transform; } }
        public override string name { get { return go == null ? base.name : go.name; } set { if (go == null) base.name = value; else go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public Component GetComponent(Type type) { return go.GetComponent(type); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public Component[] GetComponents(Type type) { return go.GetComponents(type); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
        public Component GetComponentInChildren(Type type) { return go.GetComponentInChildren(type); }
        public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
        public Component[] GetComponentsInChildren(Type type) { return go.GetComponentsInChildren(type); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return go.GetComponentsInChildren(type, includeInactive); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour) EngineHost.Sync((MonoBehaviour)this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started, deferred;

        /// <summary>
        /// Invoke and InvokeRepeating fire only when the host calls EngineHost.Frame. Game time
        /// advances by a fixed step on each call, not with real time as in Unity.
        /// </summary>
        public void Invoke(string methodName, float time) { EngineHost.AddTimer(this, methodName, time, -1f); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineHost.AddTimer(this, methodName, time, repeatRate); }
        public void CancelInvoke() { EngineHost.timers.RemoveAll(t => t.target == this); }
        public void CancelInvoke(string methodName) { EngineHost.timers.RemoveAll(t => t.target == this && t.method == methodName); }
    }
}
