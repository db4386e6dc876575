/*
 * Supplies the PlantInterAction singleton as its interaction and fills the parameter slots in the
 * order its Init reads them.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Vuforia {
public class PlantTrackHandler : InterActionTrack
{
	public List<Plant3DGameObject> plant3d;
	
	public override InterActionBase InterAction
	{
		get
		{
			return PlantInterAction.Instance;
		}
	}

	protected override void SetParam()
	{
		param[0] = plant3d;
		param[1] = WorldObject;
		param[2] = ShowObject;
	}
}
}
