/*
 * One-line drawing lesson. OneLineLesson packs two textures, three action lists and the check
 * points in a fixed order, and OneLineInterAction.Init reads them from the same slots. Starting a
 * drag on the back board enables every check point's collider, and a drag-over marks a point
 * checked. On drag end, enough checked points play the line-complete actions; otherwise all points
 * reset. ClickFinish plays the finish actions and ends the interaction when they run out.
 */
using UnityEngine;
using System.Collections.Generic;

public class OneLineLesson : Lesson
{
    public Texture2D lineUI;
    public Texture2D fullUI;
    public ActionList LineComplete;
    public ActionList StartActions;
    public ActionList FinishActions;
    public List<CheckPoint> CheckPoints;

    public override object[] SetParam()
    {
        // The order must match the indexes in OneLineInterAction.Init: 0 line texture, 1 full
        // texture, 2 line complete, 3 start, 4 finish, 5 check points.
        return new object[]
        {
            lineUI,
            fullUI,
            LineComplete,
            StartActions,
            FinishActions,
            CheckPoints
        };
    }
}

public class OneLineInterAction : InterActionBase
{
    public Texture2D LineTexture, FullTexture;

    public UITexture LineUI, FullUI;

    public GameObject TouchUI;

    public Camera UiCamera;

    public BackBorad backBoard;

    public ActionList LineComplete;
    public ActionList StartActions;
    public ActionList FinishActions;
    public ActionPlayer actionPlayer;

    public List<CheckPoint> CheckPoints = new List<CheckPoint>();

    public override void ResetState()
    {
        base.ResetState();
        TouchUI.SetActive(false);
        FullUI.alpha = 0f;
        LineUI.alpha = 1f;

        foreach (CheckPoint c in CheckPoints)
        {
            c.reset();
        }

    }

    public override void Init(params object[] param)
    {
        base.Init(param);
        backBoard.onDragEnd = onDragEnd;
        backBoard.onDragStart=onDragStart;
        LineTexture = param[0] as Texture2D;
        FullTexture = param[1] as Texture2D;
        LineComplete = param[2] as ActionList;
        StartActions = param[3] as ActionList;
        FinishActions = param[4] as ActionList;
        CheckPoints = param[5] as List<CheckPoint>;
        // ResetState runs after CheckPoints is replaced, so the new points are the ones reset with
        // colliders disabled, and the full picture starts transparent.
        ResetState();

        LineUI.mainTexture = LineTexture;
        FullUI.mainTexture = FullTexture;

        // Start actions replace whatever is playing, and Restart(true) drops any earlier onEnd.
        actionPlayer.SetCurrent(StartActions, true);
        actionPlayer.Restart(true);
    }
    public override void update()
    {
        if (TouchUI)
        {
            TouchUI.transform.position = UiCamera.ScreenToWorldPoint(Input.mousePosition);
        }
    }
    void onDragStart()
    {
        TouchUI.SetActive(true);
        TrailRenderer trail=TouchUI.GetComponentInChildren<TrailRenderer>();
        // A long trail time keeps the whole stroke visible while dragging; drag end sets it back
        // to 0.
        if (trail) { trail.time = 1000; }
        foreach (CheckPoint c in CheckPoints)
        {
            c.StartCheck();
        }
    }
	
	public void ClickFinish()
	{
		actionPlayer.SetCurrent(FinishActions, true);
        // onEnd is set after SetCurrent, and Restart keeps it, so End runs once the finish actions
        // run out.
        actionPlayer.onEnd = End;
		actionPlayer.Restart();
	}
	
    void onDragEnd()
    {
        int checkout=0;
        foreach (CheckPoint c in CheckPoints)
        {
            if (c.Checked)
            { checkout++; }
        }
        Debug.Log("[CheckPoint]"+checkout + "/" + CheckPoints.Count);
        // Integer division: with 5 points, 5/2 = 2, so two checked points count as success; with
        // no points, 0 >= 0 always succeeds.
        if (checkout>=CheckPoints.Count/2)
        {
            // LineComplete does not interrupt a list already playing; if the player is busy,
            // nothing starts.
            if(actionPlayer.SetCurrent(LineComplete))
			{
				actionPlayer.Restart(true);
			}
        }
        else
        {
            foreach (CheckPoint c in CheckPoints)
            {
                c.reset();
            }
        }
        TrailRenderer trail = TouchUI.GetComponentInChildren<TrailRenderer>();
        if (trail) { trail.time = 0; }
    }
}


public class CheckPoint:MonoBehaviour
{
    public bool Checked = false;
    /// <summary>
    /// Marks the point whenever a drag passes over it, whatever the dragged object.
    /// </summary>
    void OnDragOver(GameObject go)
    {
        Checked = true;
    }
    public void StartCheck()
    {
        Collider c = GetComponent<Collider>();
        if (c)
        {
            c.enabled = true;
        }
    }

    public void reset()
    {
        Checked=false;
        Collider c=GetComponent<Collider>();
        if(c)
        {
            c.enabled=false;
        }
    }
}

public class BackBorad : FGUIInput
{
    public System.Action onDragStart;
    public System.Action onDragEnd;
    public override void OnDragStart()
    {
        base.OnDragStart();
        // Base input handling runs first, then the optional callback.
        if (onDragStart != null) { onDragStart(); }
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();
        if (onDragEnd != null) { onDragEnd(); }
    }
}
