/*
 * Track handler that puts the split object, world object and show object into params 0 to 2 and
 * targets the split-and-collect singleton.
 */
namespace Vuforia
{
    public class SplitAndCollectTrackHandler : InterActionTrack
    {
        public SplitObject SplitObject;
        public UnityEngine.GameObject WorldOBject;
        public UnityEngine.GameObject ShowOBject;
        protected override void SetParam()
        {
            param[0] = SplitObject;
            param[1] = WorldOBject;
            param[2] = ShowOBject;
        }
        public override InterActionBase InterAction
        {
            get
            {
                return SplitAndCollectInterAction.Instance;
            }
        }

    }
}
