// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    /// <summary>
    /// The menu names are ignored here; Unity uses them to add inspector context and Add Component
    /// menu entries.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type[] types;
        public RequireComponent(params Type[] requiredComponents) { types = requiredComponents; }
    }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName) { }
    }
}
