/*
 * Triggers the one-line interaction's click finish, then ends this action at once.
 */
using UnityEngine;

public class FinishOneLine : FarmActionBase
{
	public OneLineInterAction oneline;
	public override void Play (System.Action end)
	{
		base.Play (end);
		oneline.ClickFinish ();
		End ();
	}
}
