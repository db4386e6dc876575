/*
 * Plays a start action list on Init. When Finish is called, it switches to the finish list and
 * sets End as the player's completion callback. Slots 2 and 3 of the parameters come from
 * Click2PlayTrackHandler.
 */
using UnityEngine;

public class Click2PlayInterAction : InterActionBase
{
    public static Click2PlayInterAction Instance;

    public ActionPlayer actionPlayer;

    private ActionList StartActions;
    private ActionList FinishAction;


    public void Awake()
    {
        Instance = this;
    }

    public override void Init(params object[] param)
    {
        base.Init(param);

        StartActions = param[2] as ActionList;
        FinishAction = param[3] as ActionList;

        actionPlayer.SetCurrent(StartActions,true);
        actionPlayer.Restart(true);

    }

    public override void Reset()
    {
        base.Reset();

    }

    public void Finish()
    {
        // If SetCurrent returns false, nothing else happens: no end callback is set and there is
        // no restart.
        if (!actionPlayer.SetCurrent(FinishAction, false)) return;
        actionPlayer.onEnd = End;
        actionPlayer.Restart(false);
        
    }

    public override void update()
    {
        
    }
}
