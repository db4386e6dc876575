// Stand-in for the Vuforia SDK (image targets seen by the camera): not Vuforia; the host sets what is tracked.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    /// <summary>
    /// Tracking-status holder: the host calls SetStatus, which notifies every registered handler,
    /// but only when the status actually changes.
    /// </summary>
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NOT_FOUND, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }

        public string TrackableName;
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        public Status CurrentStatus { get; private set; }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler)
        {
            if (!handlers.Contains(handler)) handlers.Add(handler);
        }

        public void SetStatus(Status status)
        {
            Status previous = CurrentStatus;
            if (previous == status) return;
            CurrentStatus = status;
            foreach (ITrackableEventHandler handler in handlers.ToArray())
            {
                handler.OnTrackableStateChanged(previous, status);
            }
        }
    }
}
