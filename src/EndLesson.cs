/*
 * Stops the interaction run by Starter, then ends this action at once.
 */
using UnityEngine;

public class EndLesson : FarmActionBase
{
	public InterActionStarter Starter;
	public override void Play (System.Action end)
	{
		base.Play (end);
		Starter.StopInterAction();
		End ();
	}
}
