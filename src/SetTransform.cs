/*
 * Action that applies stored local position, rotation, scale and active state to a target unless
 * world is set. It then configures the target's orbit and drag-view components and ends at once.
 */
using UnityEngine;

public class SetTransform : FarmActionBase {

	public GameObject target;
	
	public Vector3 LocalPostion;
	public Vector3 LocalRoation;
	public Vector3 LocalScale = Vector3.one;
	
	public bool LocalActive;
	
	public bool DragView;
	
	public Transform OrbitTarget;
	
	public PutObjectIntoWorld put;

    public bool world;

    public override void Play(System.Action end)
    {
        base.Play(end);
        if (!world)
        {
            target.transform.localPosition = LocalPostion;
            target.transform.localEulerAngles = LocalRoation;
            target.transform.localScale = LocalScale;
            target.SetActive(LocalActive);
        }
        TBOrbit orbit = target.GetComponent<TBOrbit>();
		if(orbit)
		{
			// The orbit is enabled only when it has something to follow; a put action takes
			// priority over OrbitTarget.
			orbit.enabled = OrbitTarget != null || put != null;
			if(put)
			{
                orbit.target = put.targetInstance.transform;
				orbit.IdealDistance = orbit.maxDistance;
			}
			else
			{
				orbit.target = OrbitTarget;
                orbit.IdealDistance = orbit.maxDistance;
			}
		}
		TBDragView drag = target.GetComponent<TBDragView>();
		if(drag)
		{
			drag.enabled = DragView;
		}
        End();	
    }

	/// <summary>
	/// Editor menu item that copies this component's own transform, not target's, into the stored
	/// local values.
	/// </summary>
	[ContextMenu("SetCurrent")]
	public void SetCurrent()
	{
		LocalPostion = transform.localPosition;
		LocalScale = transform.localScale;
		LocalRoation = transform.localEulerAngles;
	}
}
