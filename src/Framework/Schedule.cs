using UnityEngine;

/// <summary>
/// A step counter; Next moves it on by one, Reset puts it back to 0.
/// </summary>
public class Schedule : MonoBehaviour
{
    public int CurrentSchedule;
    public int maxSchedule;

    public void Next()
    {
        CurrentSchedule++;
    }

    public void Reset()
    {
        CurrentSchedule = 0;
    }
}
