/*
 * Lets the player split an object with a swipe. Init shows the world object, hides the show
 * object, hooks the split object's drag events and resets it. A drag start records the mouse and
 * shows a marker that follows the pointer. A long enough drag end splits the object, calls
 * SplitEnd and plays OnEnd if a player and list are set. Reset swaps the visibility back.
 */
using UnityEngine;

public class SplitInterAction : InterActionBase
{
    public static SplitInterAction Instance;
    public GameObject TouchUI;
    public Camera UiCamera;
    public SplitObject splitObj;
    public ActionList OnEnd;
    Vector2 dragStartPoint;
    GameObject WorldOBject;
    GameObject ShowOBject;
    public System.Action SplitEnd;

    public void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);

    }
    public override void update()
    {
        if (TouchUI)
        {
            TouchUI.transform.position = UiCamera.ScreenToWorldPoint(Input.mousePosition);
        }
    }

    public override void Init(params object[] param)
    {
        base.Init(param);
        WorldOBject = param[1] as GameObject;
        ShowOBject = param[2] as GameObject;
        WorldOBject.SetActive(true);
        ShowOBject.SetActive(false);
        base.Init();
        splitObj = param[0] as SplitObject;
        // Handlers are assigned rather than added, so each Init replaces the previous ones.
        splitObj.onDragStart = onDragStart;
        splitObj.onDragEnd = onDragEnd;
        base.Reset();
        if (splitObj)
        {
            splitObj.Reset();
        }
        TouchUI.SetActive(false);
    }

    public override void Reset()
    {
        base.Reset();
        if (splitObj)
            splitObj.Reset();
        if (WorldOBject)
            WorldOBject.SetActive(false);
        if (ShowOBject)
            ShowOBject.SetActive(true);
        TouchUI.SetActive(false);
    }

    void onDragStart()
    {
        dragStartPoint = Input.mousePosition;
        TouchUI.SetActive(true);
    }
    void onDragEnd()
    {
        // A drag from (100,100) to (100,250) covers 150 pixels and does nothing; to (100,350) it
        // covers 250 and splits.
        if (Vector2.Distance(dragStartPoint, Input.mousePosition) > 200)
        {
            Split();
            PlayEffect();
        }
        TouchUI.SetActive(false);
    }
    void Split()
    {
        if (splitObj)
        {
            splitObj.Split();
            if (SplitEnd != null)
                SplitEnd();
            if (Player && OnEnd)
            {
                Player.SetCurrent(OnEnd, true);
                Player.Restart();
            }
        }
    }
    void PlayEffect()
    {
    }
}
