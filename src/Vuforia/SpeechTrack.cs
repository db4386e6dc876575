/*
 * Gives SpeechInterAction the SpeekObject in slot 0 and the world and show objects in slots 1 and
 * 2, the order its Init reads them.
 */
using UnityEngine;

namespace Vuforia
{
    public class SpeechTrack : InterActionTrack
    {
        public SpeekObject SpeekObj;

        protected override void SetParam()
        {
            param[0] = this.SpeekObj;
            param[1] = WorldObject;
            param[2] = ShowObject;
        }

        public override InterActionBase InterAction
        {
            get { return SpeechInterAction.Instance; }
        }
    }
}
