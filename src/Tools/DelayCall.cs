using System;
using UnityEngine;

namespace Assets.Tools.Script.Caller
{
    /// <summary>
    /// Calls an action after some seconds. The handle is its own component, so it tests true while
    /// pending and equals null once called or stopped.
    /// </summary>
    public class DelayCall : MonoBehaviour
    {
        private Action _action;
        private float _seconds;

        public static DelayCall Call(Action action, float seconds)
        {
            GameObject go = new GameObject("DelayCall");
            DontDestroyOnLoad(go);
            DelayCall call = go.AddComponent<DelayCall>();
            call._action = action;
            call._seconds = seconds;
            return call;
        }

        void Update()
        {
            if (_action == null) return;
            _seconds -= Time.deltaTime;
            if (_seconds > 0) return;
            Action action = _action;
            Stop();
            action();
        }

        public void Stop()
        {
            _action = null;
            Destroy(gameObject);
        }
    }
}
