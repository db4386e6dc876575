// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, keep, asset;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }
        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            tag = "Untagged";
            tr = new Transform();
            tr.go = this;
            components.Add(tr);
            if (inScene) EngineHost.objects.Add(this);
        }

        public string tag { get; set; }
        public int layer { get; set; }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            EngineHost.Sync(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in r.types)
                    if (GetComponent(need) == null) AddComponent(need);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                // Unity calls Awake inside AddComponent. Here, if the host has set DeferWake,
                // Awake is held back until EngineHost.WakeDeferred.
                if (EngineHost.DeferWake && !asset) EngineHost.Defer(b);
                EngineHost.Sync(b);
            }
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }
        public Component[] GetComponents(Type type) { return components.FindAll(c => type.IsInstanceOfType(c)).ToArray(); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
        public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            Component[] all = GetComponentsInChildren(type, includeInactive);
            return all.Length > 0 ? all[0] : null;
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }
        public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Collect(type, includeInactive, found);
            return found.ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy) return;
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) found.Add(c);
            foreach (Transform child in tr.children)
                child.gameObject.Collect(type, includeInactive, found);
        }
        static T[] Cast<T>(Component[] all) { return Array.ConvertAll(all, c => (T)(object)c); }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToArray())
                    if (c is MonoBehaviour && EngineHost.Send((MonoBehaviour)c, methodName, value)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in EngineHost.objects)
            {
                if (!go.activeInHierarchy) continue;
                Transform t = go.tr;
                int i = parts.Length - 1;
                while (i >= 0 && t != null && t.name == parts[i]) { t = t.parent; i--; }
                if (i < 0 && (t == null || !name.StartsWith("/"))) return go;
            }
            return null;
        }
        /// <summary>
        /// A tag that no object carries gives null here, even when that tag is not defined at all;
        /// Unity throws for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) { return EngineHost.objects.Find(go => go.tag == tag && go.activeInHierarchy); }
    }
}
