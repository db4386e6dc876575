/*
 * Runs a function once per frame on its own GameObject, starting at that object's next Update
 * rather than inside Call, and destroys the object the first time the function returns false.
 */
using System;
using UnityEngine;

namespace Assets.Tools.Script.Caller
{
    /// <summary>
    /// Calls a function every frame while it returns true.
    /// </summary>
    public class FrameCall : MonoBehaviour
    {
        private Func<bool> _func;

        public static void Call(Func<bool> func)
        {
            GameObject go = new GameObject("FrameCall");
            // The object survives level loads.
            DontDestroyOnLoad(go);
            go.AddComponent<FrameCall>()._func = func;
        }

        void Update()
        {
            if (_func != null && !_func())
            {
                _func = null;
                Destroy(gameObject);
            }
        }
    }
}
