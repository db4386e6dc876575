/*
 * Base for every engine test. The static constructor points the stub data and album folders at a
 * temp folder named by process id. Each test's constructor resets the engine and prefs and defers
 * wake-ups, and Dispose resets again. Obj and Add build named objects, and nothing built in a test
 * wakes until Wake or Frames runs the deferred wake-ups.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on an empty engine with no saved prefs; objects it builds wake together at Wake(),
// as a loaded scene's do.
public abstract class EngineTest : IDisposable
{
    static EngineTest()
    {
        string dir = Path.Combine(Path.GetTempPath(), "artests-" + Environment.ProcessId);
        Environment.SetEnvironmentVariable("UNITY_STUB_DATA", dir);
        Environment.SetEnvironmentVariable("PHONE_ALBUM_DIR", Path.Combine(dir, "album"));
    }

    protected EngineTest()
    {
        EngineHost.Reset();
        PlayerPrefs.DeleteAll();
        EngineHost.DeferWake = true;
    }

    public void Dispose()
    {
        EngineHost.Reset();
    }

    protected static GameObject Obj(string name, GameObject parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    protected static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    protected static void Wake()
    {
        EngineHost.WakeDeferred();
    }

    /// <summary>
    /// Wakes deferred objects first, so a test may call Frames without calling Wake.
    /// </summary>
    protected static void Frames(int n)
    {
        EngineHost.WakeDeferred();
        EngineHost.Frames(n);
    }
}
