/*
 * Runs a multiple-choice round. Init reads start actions, finish actions and options from its
 * params, resets each option with its collider off, then plays the start actions. When those end,
 * colliders turn on and checking begins. Each update shows stars for the share of correct options
 * chosen. Once the chosen set matches the correct set exactly, it plays the finish actions and
 * then End.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelectInterAction : InterActionBase
{
    public List<Option> Options = new List<Option>();
    public ActionList StartActions;
    public ActionList FinishActions;
    public ActionPlayer actionPlayer;
    bool Checking;
    int CorrectCount;
    public override void ResetState()
    {
        base.ResetState();
        Stars.Hide();
        Checking = false;
        CorrectCount = 0;
        foreach (var item in Options)
        {
            item.Reset();
            // Counted here for the star ratio in update.
            if (item.Correct)
                CorrectCount++;
            var collider = item.GetComponent<Collider>();
            collider.enabled = false;
        }
    }
    public override void Init(params object[] param)
    {
        base.Init(param);
        Stars.Star(0);
        StartActions = param[0] as ActionList;
        FinishActions = param[1] as ActionList;
        Options = param[2] as List<Option>;
        ResetState();
        actionPlayer.SetCurrent(StartActions, true);
        actionPlayer.onEnd = delegate
        {
            Checking = true;
            foreach (var item in Options)
            {
                var collider = item.GetComponent<Collider>();
                collider.enabled = true;
            }
        };
        actionPlayer.Restart();
    }
    public override void update()
    {
        if (Checking)
        {
            int currentCorrect = Options.FindAll(e => { return e.Selected && e.Correct; }).Count;//当前正确的个数
            // Integer division rounds down: 1 of 2 correct picks gives 1*3/2 = 1 star, 2 of 2
            // gives 3.
            Stars.Star(currentCorrect * 3 / CorrectCount);
            // Any wrong pick or missed correct option leaves the round open.
            foreach (Option item in Options)
            {
                if (item.Selected && !item.Correct)
                    return;
                if (item.Correct && !item.Selected)
                    return;
            }
            Finish();

        }
    }
    public void Finish()
    {
        if (actionPlayer.SetCurrent(FinishActions, false))
        {
            actionPlayer.onEnd = End;
            actionPlayer.Restart();
            // Checking stops only if the player accepts the finish list; otherwise the check
            // repeats next frame.
            Checking = false;
        }
    }
}
