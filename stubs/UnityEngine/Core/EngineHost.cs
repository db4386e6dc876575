// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    // The frame loop and life cycle a host drives in place of the engine.
    public static class EngineHost
    {
        internal class Timer
        {
            public MonoBehaviour target;
            public string method;
            public float due, rate;
            public Object victim;
        }

        public static float FrameTime = 1f / 30f;
        public static bool DeferWake;
        public static Action<string> LevelBuilder;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<MonoBehaviour> deferred = new List<MonoBehaviour>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        public static void Frame()
        {
            // Unlike Unity, where deltaTime follows the real elapsed time, every frame here
            // advances time by exactly FrameTime.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            RunTimers();
            foreach (AsyncOperation op in operations.ToArray())
                if (op.Step()) operations.Remove(op);
            List<MonoBehaviour> list = Behaviours();
            foreach (MonoBehaviour b in list)
                if (b.live && !b.started)
                {
                    b.started = true;
                    Send(b, "Start", null);
                }
            foreach (MonoBehaviour b in list)
                if (b.live && b.started) Send(b, "Update", null);
            foreach (MonoBehaviour b in list)
                if (b.live && b.started) Send(b, "LateUpdate", null);
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                Kill(o);
            }
            Input.down = Input.up = false;
        }

        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
        public static void Wait(float seconds) { Frames((int)Math.Ceiling(seconds / FrameTime - 0.0001f)); }

        public static void WakeDeferred()
        {
            DeferWake = false;
            MonoBehaviour[] list = deferred.ToArray();
            deferred.Clear();
            foreach (MonoBehaviour b in list) b.deferred = false;
            foreach (MonoBehaviour b in list)
                if (!b.awoken && CanWake(b))
                {
                    b.awoken = true;
                    Send(b, "Awake", null);
                }
            foreach (MonoBehaviour b in list) Sync(b);
        }

        public static void RegisterResource(string path, Object asset)
        {
            resources[path] = asset;
            GameObject go = asset as GameObject;
            if (go == null) return;
            go.transform.Attach(null);
            List<GameObject> all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all)
            {
                g.asset = true;
                objects.Remove(g);
            }
            Sync(go);
        }

        public static void SetMouse(Vector3 position, bool? down)
        {
            Input.mousePosition = position;
            if (!down.HasValue || down.Value == Input.button) return;
            Input.button = down.Value;
            if (down.Value) Input.down = true;
            else Input.up = true;
        }

        public static void Reset()
        {
            // Reset only flags objects as destroyed. Unlike a Unity scene unload, it sends no
            // OnDisable or OnDestroy, and it also clears objects kept by DontDestroyOnLoad.
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            timers.Clear();
            operations.Clear();
            resources.Clear();
            deferred.Clear();
            doomed.Clear();
            DeferWake = false;
            Time.deltaTime = Time.time = 0f;
            Input.mousePosition = Vector3.zero;
            Input.button = Input.down = Input.up = false;
            Application.level = "";
            PlayerPrefs.prefs = null;
        }

        // Life cycle: Awake once when the object is first active, OnEnable/OnDisable as it goes live or not.
        static bool CanWake(MonoBehaviour b)
        {
            return !b.destroyed && !b.deferred && b.go != null && !b.go.asset && !b.go.destroyed && b.go.activeInHierarchy;
        }

        internal static void Sync(MonoBehaviour b)
        {
            if (!b.awoken && CanWake(b))
            {
                b.awoken = true;
                Send(b, "Awake", null);
            }
            bool want = b.awoken && b.enabled && CanWake(b);
            if (want == b.live) return;
            b.live = want;
            Send(b, want ? "OnEnable" : "OnDisable", null);
        }

        internal static void Sync(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && !c.destroyed) Sync((MonoBehaviour)c);
            foreach (Transform t in go.transform.children.ToArray()) Sync(t.gameObject);
        }

        internal static void Defer(MonoBehaviour b)
        {
            b.deferred = true;
            deferred.Add(b);
        }

        internal static void AddToScene(GameObject root)
        {
            List<GameObject> all = new List<GameObject>();
            Collect(root, all);
            objects.AddRange(all);
            // When DeferWake is set, Awake on the new behaviours waits for WakeDeferred. Unity
            // itself runs Awake while the object is being instantiated.
            if (DeferWake)
                foreach (GameObject g in all)
                    foreach (Component c in g.components)
                        if (c is MonoBehaviour) Defer((MonoBehaviour)c);
            Sync(root);
        }

        static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children) Collect(t.gameObject, all);
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects)
                foreach (Component c in go.components)
                    if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
            return list;
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if (t <= 0f) doomed.Add(obj);
            else timers.Add(new Timer { victim = obj, due = Time.time + t, rate = -1f });
        }

        internal static void Kill(Object o)
        {
            if (o == null) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            if (go == null)
            {
                // Destroying a Transform here destroys its whole GameObject, whereas Unity refuses
                // with an error and leaves the object in place.
                if (comp is Transform) go = comp.go;
                else
                {
                    if (comp is MonoBehaviour) Stop((MonoBehaviour)comp);
                    o.destroyed = true;
                    if (!ReferenceEquals(comp, null) && comp.go != null) comp.go.components.Remove(comp);
                    return;
                }
            }
            List<GameObject> all = new List<GameObject>();
            Collect(go, all);
            foreach (GameObject g in all)
                foreach (Component c in g.components.ToArray())
                {
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null && b.live)
                    {
                        b.live = false;
                        Send(b, "OnDisable", null);
                    }
                }
            foreach (GameObject g in all)
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour) Stop((MonoBehaviour)c);
                    c.destroyed = true;
                }
                g.destroyed = true;
                objects.Remove(g);
            }
            go.transform.Attach(null);
        }

        static void Stop(MonoBehaviour b)
        {
            if (b.live)
            {
                b.live = false;
                Send(b, "OnDisable", null);
            }
            if (b.awoken && !b.destroyed) Send(b, "OnDestroy", null);
            b.destroyed = true;
        }

        internal static void AddTimer(MonoBehaviour target, string method, float time, float rate)
        {
            timers.Add(new Timer { target = target, method = method, due = Time.time + time, rate = rate });
        }

        static void RunTimers()
        {
            List<Timer> due = timers.FindAll(t => t.due <= Time.time + 0.0001f);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Timer t in due)
            {
                if (!timers.Contains(t)) continue;
                if (t.rate > 0f) t.due += t.rate;
                else timers.Remove(t);
                if (!ReferenceEquals(t.victim, null)) Kill(t.victim);
                else if (t.target.destroyed) timers.Remove(t);
                else if (!Send(t.target, t.method, null))
                    Debug.LogError("Trying to Invoke method: " + t.target.GetType().Name + "." + t.method + " couldn't be called.");
            }
        }

        // Message methods: private or public, on the class or a base class; the most derived one.
        internal static bool Send(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = Find(b.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogError(e);
            }
            return true;
        }

        static MethodInfo Find(Type type, string name)
        {
            Dictionary<string, MethodInfo> cache;
            if (!methods.TryGetValue(type, out cache)) methods[type] = cache = new Dictionary<string, MethodInfo>();
            MethodInfo found;
            if (cache.TryGetValue(name, out found)) return found;
            for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters && (found == null || m.GetParameters().Length < found.GetParameters().Length))
                        found = m;
            cache[name] = found;
            return found;
        }
    }
}
