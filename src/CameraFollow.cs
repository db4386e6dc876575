/*
 * Points the orbit camera at a character for Secound seconds, then End turns it off and clears its
 * target.
 */
using UnityEngine;

public class CameraFollow : FarmActionBase
{
	public TBOrbit TBO;
	public bool Follow;
	public float Secound;
	public GameObject Target;
	public PutObjectIntoWorld GetTarget;
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(!Follow){End ();return;}
		// An assigned Target is used first. Otherwise the object placed by GetTarget is used.
		Target = Target ? Target : GetTarget.targetInstance;
		if (Target) {
			TBO.enabled=true;
			// The orbit target is the first Character found under the resolved object. Without
			// one, the orbit is enabled but its target is left unchanged.
			Character character=Target.GetComponentInChildren<Character>();
			if(character!=null){
				TBO.target=character.transform;
			}
		}
		if (Secound <= 0) {
			End();
		} else {
			Invoke("End",Secound);
		}

	}
	public override void End ()
	{
		base.End ();
		TBO.enabled = false;
		TBO.target = null;
	}
}
