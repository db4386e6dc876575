using System;
using UnityEngine;

/// <summary>
/// A notice that hides itself AutoHide seconds after it is shown; 0 keeps it shown.
/// </summary>
public class UINotice : UIMessage
{
    public float AutoHide;

    float shownTime;

    public override void Show(string text, Action confirm, Action cancel)
    {
        shownTime = 0;
        base.Show(text, confirm, cancel);
    }

    public void Update()
    {
        if (AutoHide > 0)
        {
            shownTime += Time.deltaTime;
            if (shownTime >= AutoHide)
            {
                Hide();
            }
        }
    }
}
