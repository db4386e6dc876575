/*
 * A parameterless multicast event: listeners added with += run in the order added on Dispatch, a
 * listener added twice runs twice, and Clear drops them all.
 */
using System;

namespace Assets.Tools.Script.Event
{
    public class SimpleSignal
    {
        private Action _listeners;

        public void AddEventListener(Action listener)
        {
            _listeners += listener;
        }

        public void Clear()
        {
            _listeners = null;
        }

        public void Dispatch()
        {
            if (_listeners != null) _listeners();
        }
    }
}
