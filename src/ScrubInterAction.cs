/*
 * Runs the scrub interaction: Init shows the world object, hides the display object, resets the
 * group passed in and starts a cursor particle effect. update ends the round once every target has
 * reached its maximum, then stops the effect and restarts the player on OnEnd. End disables target
 * colliders; Reset restores the targets and swaps the two objects back.
 */
using UnityEngine;

public class ScrubInterAction : InterActionBase {
	public static ScrubInterAction Instance;
	public ScrubGroup Group;

	GameObject WorldOBject;
	GameObject ShowOBject;


	public ActionList OnEnd;
	bool over;
	
	#region MonoBehaviour
	public void Awake()
	{
		Instance = this;
		
		gameObject.SetActive(false);
	}
	
	public override void Init(params object[] param)
	{
		base.Init(param);
		WorldOBject = param[1] as GameObject;
		ShowOBject = param[2] as GameObject;

		WorldOBject.SetActive(true);
		ShowOBject.SetActive(false);
		
		Group = param[0] as ScrubGroup;
		Group.Reset();

		GlobleCursor.Instance.UseCursorEffect(GlobleCursor.CursorEffect.MoveParticle);
	}

	public void UnActiveCollider()
	{
		foreach(var so in Group.SubObjects)
		{
			var col = so.GetComponent<Collider>();
			col.enabled = false;
		}
	}

	public override void End()
	{
		over = false;
		base.End ();
		UnActiveCollider();
		GlobleCursor.Instance.StopEffect();
	}

	public override void Reset()
	{
		over = false;
		GlobleCursor.Instance.StopEffect();
		base.Reset();
		
		if (Group) Group.Reset();

		WorldOBject.SetActive(false);
		ShowOBject.SetActive(true);
	}
	public override void update()
	{
		if (!over)
		{
			// An empty target list counts as finished on the first update.
			if (!Group.SubObjects.Exists(e => e.current < e.max))
			{
				over = true;
				GlobleCursor.Instance.StopEffect();
				if (Player)
				{
					Player.SetCurrent(OnEnd, true);
					Player.Restart(true);
				}
			}
		}
	}
	#endregion
}
