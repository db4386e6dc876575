/*
 * A tappable answer option that plays its select actions through a shared player and, if it is
 * correct, marks itself selected when they end. The option triggers on click when UseClick is set,
 * otherwise on press-down.
 */
using UnityEngine;

public class Option : FGUIInput
{
    public bool UseClick = true;
    public bool Correct;
    public bool Selected;
    public ActionList SelectActions;
    public ActionPlayer Player;
    void OnClick()
    {
        if (UseClick)
        {
            if (Player.SetCurrent(SelectActions))
            {
                // The callback is set only after the player accepts this list; a wrong option
                // plays its actions but stays unselected.
                Player.onEnd = SelectCoorect;
                Player.Restart();
            }
        }

    }
    void SelectCoorect()
    {
        if (Correct)
            Selected = true;
    }
    public override void OnPress(bool pressed)
    {
        base.OnPress(pressed);
        if (!UseClick && pressed)
        {
            if (Player.SetCurrent(SelectActions))
            {
                Player.onEnd = SelectCoorect;
                Player.Restart();
            }
        }
    }
    public virtual void Reset()
    {
        Selected = false;
    }
}
