/*
 * After calling the base SetParam, puts the world object, show object and changeable object in the
 * three slots ChangeInterAction.Init reads.
 */
using UnityEngine;

namespace Vuforia
{
    public class ChangeTrackHandler : InterActionTrack
    {
       
        public ChangeOBject changeObj;

        protected override void SetParam()
        {
            base.SetParam();
            param[0] = WorldObject;
            param[1] = ShowObject;
            param[2] = changeObj;
        }

        public override InterActionBase InterAction
        {
            get { return ChangeInterAction.Instance; }
        }
    }

}
