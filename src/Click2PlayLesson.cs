using UnityEngine;

public class Click2PlayLesson : Lesson {
    public ActionList Start;
    public ActionList finish;

    /// <summary>
    /// Index 0 holds the start actions and index 1 the finish actions.
    /// </summary>
    public override object[] SetParam()
    {
        return new object[] { Start, finish};
    }
}
