using System;
using UnityEngine;

/// <summary>
/// A message layer; its confirm and cancel buttons call OnConfirm and OnCancel.
/// </summary>
public class UIMessage : UILayerData
{
    public UILabel label;

    Action confirm;
    Action cancel;

    public virtual void Show(string text, Action confirm, Action cancel)
    {
        label.text = text;
        this.confirm = confirm;
        this.cancel = cancel;
        Show();
    }

    public void OnConfirm()
    {
        Hide();
        if (confirm != null) { confirm(); }
    }

    public void OnCancel()
    {
        Hide();
        if (cancel != null) { cancel(); }
    }
}
