/*
 * Releasing a press on the ground re-enables the gesture object that scrubbing disables.
 */
using UnityEngine;

public class Ground : FGUIInput {

	public override void OnPress (bool pressed)
	{
		if(!pressed)
		{
			FingerGestures.Instance.gameObject.SetActive(true);
		}
	}
	public override void OnDragEnd ()
	{
	}
	public override void OnDragStart ()
	{	
	}
}
