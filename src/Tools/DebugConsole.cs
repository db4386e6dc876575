using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

/// <summary>
/// Debug log and named buttons; Buttons lets a console draw and press them.
/// </summary>
public static class DebugConsole
{
    private static readonly Dictionary<string, Action> _buttons = new Dictionary<string, Action>();
    public static readonly ReadOnlyDictionary<string, Action> Buttons = new ReadOnlyDictionary<string, Action>(_buttons);

    public static void Log(params object[] objs)
    {
        Debug.Log(string.Join(" ", objs));
    }

    public static void AddButton(string name, Action onClick)
    {
        _buttons[name] = onClick;
    }
}
