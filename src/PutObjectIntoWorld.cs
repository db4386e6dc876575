/*
 * Places target or a copy of it into the world at the stored local position, scale and rotation.
 * The placed object is kept in targetInstance, which other actions read. Context-menu helpers
 * capture a transform into those fields or place a fresh copy.
 */
using UnityEngine;

public class PutObjectIntoWorld : FarmActionBase
{
	public GameObject target;
	public bool Instantiate;
	[HideInInspector]
	public GameObject targetInstance;
	public Vector3 LocalPostion;
	public Vector3 LocalScale=Vector3.one;
	public Vector3 LocalRoation;
	public bool LocalActive;


	public override void Play (System.Action end)
	{
		base.Play (end);
		if (Instantiate) {
			// The copy is made once and reused on later plays until targetInstance is cleared or
			// destroyed.
			if (targetInstance==null)				 	
				targetInstance = GameObject.Instantiate (target);
		} else {
			targetInstance = target;
		}
		World.Instance.PutIntoWorld (targetInstance, LocalPostion, LocalScale, LocalRoation);
		// The active state is set on the placed object, the copy when one was made.
		targetInstance.SetActive(LocalActive);

		End ();
	}

	[ContextMenu("SetCurrent")]
	public void SetCurrent(){
		// With no placed object, the values come from this component's own transform.
		if (!targetInstance) {
			LocalPostion=transform.localPosition;
			LocalScale=transform.localScale;
			LocalRoation=transform.localEulerAngles;

		} else {
			LocalPostion=targetInstance.transform.localPosition;
			LocalScale=targetInstance.transform.localScale;
			LocalRoation=targetInstance.transform.localEulerAngles;
		}

	}
	[ContextMenu("RunPlay")]
	public void RunPlay(){
		World world=FindObjectOfType<World>();
		targetInstance = GameObject.Instantiate (target);
		world.PutIntoWorld (targetInstance, LocalPostion, LocalScale, LocalRoation);
	}
}
