/*
 * Finishes the linked click-to-play interaction, then ends this action at once.
 */
using UnityEngine;

public class ClickBack : FarmActionBase
{
	public Click2PlayInterAction click2PlayInterAction;
	public override void Play (System.Action end)
	{
		base.Play (end);
		click2PlayInterAction.Finish ();
		End ();
	}
}
