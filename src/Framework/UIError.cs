/*
 * Error message layer whose Show passes the confirm action and no cancel.
 */
using System;

public class UIError : UIMessage
{
    public void Show(string text, Action confirm)
    {
        Show(text, confirm, null);
    }
}
