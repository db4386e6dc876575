/// <summary>
/// Finishes the linked selection interaction once the schedule reaches its maximum, checked every
/// frame.
/// </summary>
public class Bucket : Schedule
{
    public SelectInterAction Select;
    public void Update()
    {
        if (Select &&
            CurrentSchedule >= maxSchedule)
        {
            Select.Finish();
        }
    }
}
