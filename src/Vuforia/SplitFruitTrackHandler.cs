/*
 * Track handler for the plain split stage: it fills params 0 to 2 with its split object,
 * WorldObject and ShowObject and targets SplitInterAction.
 */
namespace Vuforia
{
    public class SplitFruitTrackHandler : InterActionTrack
    {
        public SplitObject SplitObject;
        protected override void SetParam()
        {
            param[0] = SplitObject;
            param[1] = WorldObject;
            param[2] = ShowObject;
        }
        public override InterActionBase InterAction
        {
            get
            {
                return SplitInterAction.Instance;
            }
        }

    }
}
