// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj != null) EngineHost.QueueDestroy(obj, t); }
        public static void DestroyImmediate(Object obj) { EngineHost.Kill(obj); }

        /// <summary>
        /// Only the keep flag is set. There is no check that the object is a root, although Unity
        /// requires one.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            Component c = target as Component;
            GameObject go = c != null ? c.gameObject : target as GameObject;
            if (go != null) go.keep = true;
        }

        public static Object Instantiate(Object original) { return Clone(original, null, false, Vector3.zero, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, null, true, position, rotation); }
        public static Object Instantiate(Object original, Transform parent) { return Clone(original, parent, false, Vector3.zero, Quaternion.identity); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in EngineHost.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Instantiate: copies the hierarchy, then points references into it at the copies.
        static Object Clone(Object original, Transform parent, bool place, Vector3 position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            Component comp = original as Component;
            GameObject src = comp != null ? comp.gameObject : original as GameObject;
            if (src == null)
            {
                // An object that is not a GameObject is copied shallowly, so its arrays and lists
                // stay shared with the original; Unity copies serialized data instead.
                Object copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject root = CopyTree(src, map, sources);
            foreach (Component c in sources)
                CopyFields(c, map[c], c.GetType(), map);
            root.name = src.name + "(Clone)";
            root.transform.Attach(parent);
            if (place)
            {
                root.transform.position = position;
                root.transform.rotation = rotation;
            }
            EngineHost.AddToScene(root);
            return comp != null ? (Object)map[comp] : root;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<Component> sources)
        {
            GameObject go = new GameObject(src.name, false);
            go.tag = src.tag;
            go.layer = src.layer;
            go.active = src.active;
            go.hideFlags = src.hideFlags;
            map[src] = go;
            Transform st = src.transform, t = go.transform;
            map[st] = t;
            t.SetLocal(st.localPosition, st.localRotation, st.localScale);
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                Behaviour b = n as Behaviour;
                if (b != null) b.isEnabled = ((Behaviour)c).isEnabled;
                n.hideFlags = c.hideFlags;
                n.go = go;
                go.components.Add(n);
                map[c] = n;
                sources.Add(c);
            }
            foreach (Transform child in st.children)
                CopyTree(child.gameObject, map, sources).transform.Attach(t);
            return go;
        }

        static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
        {
            // Every instance field except delegates is copied, including private and
            // non-serialized ones. Unity copies only serialized fields, so a Unity clone starts
            // the rest as a fresh instance would.
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object v, Dictionary<object, object> map)
        {
            if (v == null || v is string || v is Object && !map.ContainsKey(v) || v.GetType().IsValueType) return v;
            object r;
            if (map.TryGetValue(v, out r)) return r;
            Type t = v.GetType();
            if (t.IsArray && t.GetArrayRank() == 1)
            {
                Array a = (Array)((Array)v).Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(Remap(e, map));
                return l;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !(v is Delegate))
            {
                object n = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                    ? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
                map[v] = n;
                CopyFields(v, n, t, map);
                return n;
            }
            return v;
        }
    }

    [Flags]
    public enum HideFlags { None = 0, HideAndDontSave = 61 }
}
