/*
 * Fills slots 0 and 1 with the world and show objects and slots 2 and 3 with the start and finish
 * action lists. Click2PlayInterAction.Init reads the lists from slots 2 and 3, and the interaction
 * is reached through its static Instance.
 */
using UnityEngine;

namespace Vuforia
{
    public class Click2PlayTrackHandler : InterActionTrack
    {
        public ActionList StartActions;
        public ActionList FinishAction;

        protected override void SetParam()
        {
            base.SetParam();
            param[0] = WorldObject;
            param[1] = ShowObject;

            param[2] = StartActions;
            param[3] = FinishAction;
        }

        public override InterActionBase InterAction
        {
            get { return Click2PlayInterAction.Instance; }
        }
    }
}
