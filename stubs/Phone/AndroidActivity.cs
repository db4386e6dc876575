// Stand-in for the phone's Android activity: not a phone; saves pictures into a folder (PHONE_ALBUM_DIR) as its album.
using System;
using System.IO;
using UnityEngine;

namespace Assets.OSPlatform.Tool
{
    public static class AndroidActivity
    {
        public static void Call(string method, params object[] args)
        {
            if (method != "SaveToAlbum")
            {
                Debug.Log("[AndroidActivity] the stand-in has no method " + method);
                return;
            }
            string dir = Environment.GetEnvironmentVariable("PHONE_ALBUM_DIR");
            if (string.IsNullOrEmpty(dir)) dir = "album";
            Directory.CreateDirectory(dir);
            string path = Path.GetFullPath(Path.Combine(dir, (string)args[1]));
            File.WriteAllBytes(path, Convert.FromBase64String((string)args[0]));
            Debug.Log("[AndroidActivity] SaveToAlbum (" + args[2] + ", " + args[3] + "): " + path);
        }
    }
}
