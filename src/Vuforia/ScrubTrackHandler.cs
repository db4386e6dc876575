/*
 * Feeds ScrubInterAction its group, world and display objects in Init's slot order, and stops the
 * cursor effect on tracking loss.
 */
using UnityEngine;
namespace Vuforia {
public class ScrubTrackHandler : InterActionTrack
{
	public ScrubGroup group;

	public override InterActionBase InterAction
	{
		get
		{
			return ScrubInterAction.Instance;
		}
	}

	protected override void SetParam()
	{
		param[0] = group;
		param[1] = WorldObject;
		param[2] = ShowObject;
	}

	protected override void OnTrackingLost()
	{
		base.OnTrackingLost();
		GlobleCursor.Instance.StopEffect();
	}
}
}
