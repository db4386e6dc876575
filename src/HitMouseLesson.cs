/*
 * Hit-mouse interaction kept as a static instance that starts inactive. Init shows the object in
 * parameter slot 1 and hides the one in slot 2, Reset swaps them back, and the tracker reports
 * that instance.
 */
using UnityEngine;

public class HitMouseInterAction : InterActionBase
{
    public static HitMouseInterAction Instance;
    GameObject wobj;
    GameObject sobj;
    public void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public override void Init(params object[] param)
    {
        base.Init(param);
        wobj = param[1] as GameObject;
        sobj = param[2] as GameObject;

        wobj.SetActive(true);
        sobj.SetActive(false);
    }

    public override void Reset()
    {
        base.Reset();
        wobj.SetActive(false);
        sobj.SetActive(true);
    }

    public override void update()
    {
    }
}

public class HitMouseTracker : InterActionTrack {

	public override InterActionBase InterAction {
		get {
			return HitMouseInterAction.Instance;
		}
	}
}
