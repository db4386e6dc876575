using UnityEngine;

/// <summary>
/// Starts and stops one interaction with its parameters.
/// </summary>
public class InterActionStarter : MonoBehaviour
{
    protected InterActionBase interAction;
    protected object[] param;

    /// <summary>
    /// null before an interaction is set, false when set and idle, true while it runs.
    /// </summary>
    public bool? Actting { get; internal set; }

    public void SetInterAction(InterActionBase interAction, object[] param)
    {
        this.interAction = interAction;
        this.param = param;
        // Setting it again while it runs keeps it running.
        if (interAction == null)
        {
            Actting = null;
        }
        else if (!Actting.HasValue)
        {
            Actting = false;
        }
    }

    public virtual void StartInterAction()
    {
        // Marked first, so an interaction that ends inside Init leaves Actting false.
        Actting = true;
        interAction.starter = this;
        interAction.gameObject.SetActive(true);
        interAction.Init(param);
    }

    public virtual void StopInterAction()
    {
        if (interAction == null) { return; }
        interAction.Reset();
        interAction.gameObject.SetActive(false);
        if (interAction.starter == this)
        {
            interAction.starter = null;
        }
        Actting = false;
    }
}
