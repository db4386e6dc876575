// Stand-in for NGUI (a UI library for Unity): not NGUI; lets the scripts run without it.
using System.Collections.Generic;
using UnityEngine;

namespace AnimationOrTween
{
    /// <summary>
    /// NGUI's Direction also has Toggle = 0, which this stub lacks.
    /// </summary>
    public enum Direction { Reverse = -1, Forward = 1 }
}

public class EventDelegate
{
    public delegate void Callback();

    public Callback callback;
    public bool oneShot;

    public EventDelegate(Callback callback)
    {
        this.callback = callback;
    }

    public void Execute()
    {
        if (callback != null) callback();
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate del in list.ToArray())
        {
            if (del.oneShot) list.Remove(del);
            del.Execute();
        }
    }

    public static void Add(List<EventDelegate> list, EventDelegate del)
    {
        if (!list.Exists(e => e.callback == del.callback)) list.Add(del);
    }
}

/// <summary>
/// This stub is linear and plays once only; NGUI's UITweener also applies its animation curve, a
/// start delay and Loop or PingPong styles.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    bool forward = true;

    public AnimationOrTween.Direction direction
    {
        get { return forward ? AnimationOrTween.Direction.Forward : AnimationOrTween.Direction.Reverse; }
    }

    public float tweenFactor
    {
        get { return factor; }
        set { factor = Mathf.Clamp01(value); OnUpdate(factor, false); }
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        this.forward = forward;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        tweenFactor = forward ? 0f : 1f;
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    public void AddOnFinished(EventDelegate del)
    {
        EventDelegate.Add(onFinished, del);
    }

    protected void Update()
    {
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        if (factor != (forward ? 1f : 0f))
        {
            OnUpdate(factor, false);
            return;
        }
        OnUpdate(factor, true);
        enabled = false;
        EventDelegate.Execute(onFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);
}
