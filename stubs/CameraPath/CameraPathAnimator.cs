// Stand-in for Camera Path (a camera flight tool for Unity): not Camera Path; runs the path's percentage over its duration.
using System;
using UnityEngine;

public class CameraPathAnimator : MonoBehaviour
{
    public enum animationModes { once }

    public animationModes animationMode = animationModes.once;
    public float duration = 2f;
    public event Action AnimationFinishedEvent;
    bool playing;
    bool reversed;

    public float percentage { get; private set; }

    public void Play()
    {
        playing = true;
        percentage = reversed ? 1f : 0f;
    }

    public void Reverse()
    {
        reversed = true;
    }

    protected void Update()
    {
        if (!playing) return;
        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        percentage = Mathf.Clamp01(percentage + (reversed ? -step : step));
        if (percentage != (reversed ? 0f : 1f)) return;
        playing = false;
        reversed = false;
        if (AnimationFinishedEvent != null) AnimationFinishedEvent();
    }
}
