// Stand-in for NGUI (a UI library for Unity): not NGUI; lets the scripts run without it.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UICamera and UIButton are empty here; in NGUI the camera raycasts input and sends click and
/// hover events, and UIButton tints itself and runs onClick.
/// </summary>
public class UICamera : MonoBehaviour
{
}

public class UIButton : MonoBehaviour
{
}

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float current = 1f;

    public float value
    {
        get { return current; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (v == current) return;
            current = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public class UISpriteAnimation : MonoBehaviour
{
    public List<string> frames = new List<string>();
    public int framesPerSecond = 30;
    public bool loop = true;
    float delta;
    int index;

    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        enabled = true;
        index = 0;
        delta = 0f;
        Show();
    }

    protected void Update()
    {
        if (!isPlaying || frames.Count == 0 || framesPerSecond <= 0) return;
        delta += Time.deltaTime;
        float rate = 1f / framesPerSecond;
        while (delta >= rate && isPlaying)
        {
            delta -= rate;
            if (++index >= frames.Count)
            {
                index = loop ? 0 : frames.Count - 1;
                isPlaying = loop;
            }
            Show();
        }
    }

    void Show()
    {
        UISprite sprite = GetComponent<UISprite>();
        if (sprite && frames.Count > 0) sprite.spriteName = frames[index];
    }
}
