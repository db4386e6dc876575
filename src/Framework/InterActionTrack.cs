using UnityEngine;
using Vuforia;

/// <summary>
/// Starts its interaction when its image target is found and stops it when the target is lost.
/// Subclasses fill the parameter slots in SetParam.
/// </summary>
public class InterActionTrack : InterActionStarter, ITrackableEventHandler
{
    /// <summary>
    /// The target now tracked; null when none is.
    /// </summary>
    public static InterActionTrack CurrentTrack;

    public GameObject WorldObject;
    public GameObject ShowObject;

    private TrackableBehaviour mTrackableBehaviour;

    public virtual InterActionBase InterAction
    {
        get { return null; }
    }

    void Start()
    {
        mTrackableBehaviour = GetComponent<TrackableBehaviour>();
        if (mTrackableBehaviour)
        {
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
        }
    }

    public void OnTrackableStateChanged(
        TrackableBehaviour.Status previousStatus,
        TrackableBehaviour.Status newStatus)
    {
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            OnTrackingFound();
        }
        else
        {
            OnTrackingLost();
        }
    }

    /// <summary>
    /// Slots 1 and 2 hold the world and show objects; subclasses may rewrite any slot.
    /// </summary>
    protected virtual void SetParam()
    {
        param[1] = WorldObject;
        param[2] = ShowObject;
    }

    public void SetAndStartInterAction()
    {
        param = new object[4];
        SetParam();
        SetInterAction(InterAction, param);
        StartInterAction();
    }

    protected virtual void OnTrackingFound()
    {
        CurrentTrack = this;
        if (InterAction)
        {
            SetAndStartInterAction();
        }
    }

    protected virtual void OnTrackingLost()
    {
        if (CurrentTrack == this)
        {
            CurrentTrack = null;
        }
        StopInterAction();
    }
}
