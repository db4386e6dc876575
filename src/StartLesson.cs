/*
 * Action that starts the interaction only when Actting has a value and it is false, then ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class StartLesson : FarmActionBase
{
    public InterActionStarter Starter;

    public override void Play(System.Action end)
    {
        base.Play(end);
        if (!Starter.Actting.GetValueOrDefault() && Starter.Actting.HasValue)
        {
            Starter.StartInterAction();
        }
        End();
    }
}
