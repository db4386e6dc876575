using UnityEngine;

public class Click2PlayLesson : Lesson {
    public ActionList Start;
    public ActionList finish;

    /// <summary>
    /// Slots 2 and 3 hold the start and finish actions, where Click2PlayInterAction.Init reads them.
    /// </summary>
    public override object[] SetParam()
    {
        return new object[] { null, null, Start, finish};
    }
}
