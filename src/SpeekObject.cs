using System;
using UnityEngine;

/// <summary>
/// Forwards presses the same way BubbleObject does: OnPressed every frame while held and OnReleased
/// once on release. character gives access to the speech poses.
/// </summary>
public class SpeekObject : FGUIInput
{

    private bool pressed;
    public Character character;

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
            if(OnPressed != null ) OnPressed();
        }
    }
}
