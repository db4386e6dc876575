/*
 * Action that moves the placed instance's Character to moveTarget, or back when Back is set, then
 * ends right after issuing the move.
 */
using UnityEngine;

public class SetMoveTarget : FarmActionBase {
	
    public PutObjectIntoWorld putAction;
		
	public Transform moveTarget;
	
	public bool Back;
	
	public override void Play (System.Action end)
	{
		base.Play (end);	
		if(putAction.targetInstance)
		{
			Character pc = putAction.targetInstance.GetComponentInChildren<Character>();
			
			if(pc)
			{
				if(Back)
				{
					pc.move.MoveBack();	
				}
				else
				{
					pc.move.MoveTo(moveTarget);
				}
			}
		}
		End();
	}
}
