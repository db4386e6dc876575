/*
 * Action that places the object if no instance exists yet, then starts the interaction from the
 * instance's tracker, keeps it in IA, and ends.
 */
using UnityEngine;

public class TryStartInterAction : FarmActionBase {
	public PutObjectIntoWorld putAction;
	
	public InterActionBase IA;
	
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(!putAction.targetInstance)
		{
			putAction.Play(null);
		}
		InterActionTrack IAt=putAction.targetInstance.GetComponent<InterActionTrack>();
		if(IAt&&IAt.InterAction)
		{
			IA = IAt.InterAction;
			IAt.SetAndStartInterAction();
		}
		End();
	}
}
