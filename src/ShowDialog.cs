/*
 * Dialog tween action that sets the label text and, unless it ends itself, registers with the
 * global dialog so a click can end it.
 */
using UnityEngine;

public class ShowDialog : PlayNGUITween {
	
    public UILabel uiDialog;
	public string dialog;
    public bool AutoEnd;
    public bool Click2End = true;

	public override void Play (System.Action end)
	{
        if (uiDialog)
        {
            uiDialog.text = dialog;
        }
        if (!AutoEnd && Click2End)
        {
            SceneManager.Instance.globleDialog.RegistWaitDialog(this);
        }
		base.Play (end);
	}

    /// <summary>
    /// Without AutoEnd, the tween needs one more progress step than its base count.
    /// </summary>
    protected override int MaxProcess()
    {
        int max = base.MaxProcess();
        if (!AutoEnd) { max++; }
        return max;
    }
}
