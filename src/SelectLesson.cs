/*
 * Packs start actions, finish actions and options in the order SelectInterAction.Init reads them.
 */
using System.Collections.Generic;

public class SelectLesson : Lesson
{
    public ActionList StartActions;
    public ActionList FinishActions;
    public List<Option> Options;
    public override object[] SetParam()
    {
        return new object[] { StartActions, FinishActions, Options };
    }
}
