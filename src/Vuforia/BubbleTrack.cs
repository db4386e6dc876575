/*
 * Supplies BubbleInterAction's parameters: the bubble object, then the world and show objects, in
 * the order BubbleInterAction.Init reads them.
 */
using UnityEngine;

namespace Vuforia
{
    public class BubbleTrack : InterActionTrack
    {
        public BubbleObject BubbleObj;

        protected override void SetParam()
        {
            param[0] = this.BubbleObj;
            param[1] = WorldObject;
            param[2] = ShowObject;
        }

        public override InterActionBase InterAction
        {
            get { return BubbleInterAction.Instance; }
        }
    }
}
