using System;
using Assets.Tools.Script.Caller;
using UnityEngine;

/// <summary>
/// Turns press input into two callbacks. OnPressed is invoked every frame while the object is held,
/// and OnReleased is invoked once when the press ends.
/// </summary>
public class BubbleObject : FGUIInput
{
    private bool pressed;
    public Character character;
    public ParticleSystem Bubble;

    public Action OnPressed;
    public Action OnReleased;


    public override void OnPress(bool pressed)
    {
        base.OnPress(pressed);
        this.pressed = pressed;
        if (pressed == false && OnReleased != null) OnReleased();
    }

    public void Update()
    {
        if (pressed)
        {
            if (OnPressed != null) OnPressed();
        }
    }
}
