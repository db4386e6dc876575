/*
 * Resets the schedule or moves it one step, as Reset selects, then ends at once.
 */
using UnityEngine;

public class SceduleControl : FarmActionBase
{
	public Schedule Schedule;
	public bool Reset;
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(Reset)
			Schedule.Reset();
		else
			Schedule.Next ();
		End ();
	}
}
