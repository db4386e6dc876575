// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    // Kept in a file (UNITY_PLAYERPREFS, else playerprefs.txt in persistentDataPath): one escaped key=value a line.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? Path.Combine(Application.persistentDataPath, "playerprefs.txt"); }
        }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) prefs[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
                    }
                return prefs;
            }
        }

        public static string GetString(string key)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : "";
        }
        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            // Every SetString rewrites the whole file at once, while Unity keeps changes in memory
            // until Save or a normal quit.
            Save();
        }
        public static void DeleteAll()
        {
            Prefs.Clear();
            Save();
        }
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> p in Prefs)
                sb.Append(Uri.EscapeDataString(p.Key)).Append('=').Append(Uri.EscapeDataString(p.Value)).Append('\n');
            string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(FilePath, sb.ToString());
        }
    }

    public static class Caching
    {
        /// <summary>
        /// Returns true without deleting anything, unlike Unity, which clears cached downloads.
        /// </summary>
        public static bool CleanCache() { return true; }
    }

    public enum DeviceType { Unknown, Handheld, Console, Desktop }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                string seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                return Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
            }
        }
        public static string deviceModel { get { return "PC"; } }
        public static string deviceName { get { return Environment.MachineName; } }
        public static DeviceType deviceType { get { return DeviceType.Desktop; } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message == null ? "Null" : message.ToString()); }
        /// <summary>
        /// Errors are written to standard output exactly like plain log lines, with no error
        /// marking.
        /// </summary>
        public static void LogError(object message) { Log(message); }
    }
}
