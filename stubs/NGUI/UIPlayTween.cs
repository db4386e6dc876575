// Stand-in for NGUI (a UI library for Unity): not NGUI; lets the scripts run without it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// This stub plays only on a Play call; NGUI's UIPlayTween also starts on its trigger, such as a
/// click.
/// </summary>
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public bool includeChildren;
    public bool resetOnPlay;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    int running = -1;

    public void Play(bool forward)
    {
        GameObject go = tweenTarget ? tweenTarget : gameObject;
        UITweener[] tweens = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        running = tweens.Length;
        foreach (UITweener tw in tweens)
        {
            tw.Play(forward);
            if (resetOnPlay) tw.ResetToBeginning();
            EventDelegate hook = new EventDelegate(OnTweenFinished);
            hook.oneShot = true;
            tw.AddOnFinished(hook);
        }
    }

    void OnTweenFinished()
    {
        if (--running == 0) Finish();
    }

    protected void Update()
    {
        if (running == 0) Finish();
    }

    void Finish()
    {
        running = -1;
        EventDelegate.Execute(onFinished);
    }
}
