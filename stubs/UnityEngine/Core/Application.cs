// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// This is always true here; in Unity it is false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate = -1;
        internal static string level = "";
        public static string loadedLevelName { get { return level; } }

        /// <summary>
        /// Unity gives a per-platform data folder; this stub uses the folder named by
        /// UNITY_STUB_DATA, or unity-data under the working directory, and creates it on each read.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                string dir = Path.GetFullPath(Environment.GetEnvironmentVariable("UNITY_STUB_DATA") ?? "unity-data");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // Drops every object DontDestroyOnLoad did not keep, then lets the host build the level.
        public static void LoadLevel(string name)
        {
            foreach (GameObject go in EngineHost.objects.ToArray())
                if (go.transform.parent == null && !go.keep) EngineHost.Kill(go);
            level = name;
            EngineHost.DeferWake = true;
            if (EngineHost.LevelBuilder != null) EngineHost.LevelBuilder(name);
            EngineHost.WakeDeferred();
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            AsyncOperation op = new AsyncOperation();
            op.level = name;
            EngineHost.operations.Add(op);
            return op;
        }
    }

    public class AsyncOperation
    {
        internal string level;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation { get; set; }

        public AsyncOperation() { allowSceneActivation = true; }

        // One frame of loading; a level waits at 0.9 until its activation is allowed.
        internal virtual bool Step()
        {
            progress = 0.9f;
            if (level != null && !allowSceneActivation) return false;
            if (level != null) Application.LoadLevel(level);
            progress = 1f;
            isDone = true;
            return true;
        }
    }

    public sealed class ResourceRequest : AsyncOperation
    {
        internal Object loaded;
        public Object asset { get { return loaded; } }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            EngineHost.resources.TryGetValue(path, out asset);
            return asset;
        }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }

        public static ResourceRequest LoadAsync(string path) { return LoadAsync<Object>(path); }
        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            ResourceRequest req = new ResourceRequest();
            req.loaded = Load<T>(path);
            EngineHost.operations.Add(req);
            return req;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            EngineHost.operations.Add(op);
            return op;
        }
    }
}
