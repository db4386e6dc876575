/*
 * Action that ends the interaction last started by the given TryStartInterAction, if there is one.
 */
using UnityEngine;

public class StopInterAction : FarmActionBase {
	
	public TryStartInterAction StartInterAction;
	
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(StartInterAction.IA)
		{
			StartInterAction.IA.End();
		}
		End();
	}
}
