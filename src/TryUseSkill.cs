/*
 * Action that calls Skill(use) on the placed instance's Character when both exist, then ends at
 * once.
 */
using UnityEngine;

public class TryUseSkill : FarmActionBase {

	public PutObjectIntoWorld PutObjectInto;
	
	public bool use =true;
	
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(PutObjectInto.targetInstance)
		{
			Character pc = PutObjectInto.targetInstance.GetComponentInChildren<Character>();
			
			if(pc)
			{
				pc.skill.Skill(use);
			}
		}
		End();
	}
}
