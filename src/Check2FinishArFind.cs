/*
 * Ends the eat interaction and the AR find once EatCount reaches MaxCount. This action ends at
 * once either way.
 */
using UnityEngine;

public class Check2FinishArFind : FarmActionBase
{
	public ARFindInterAction ArFind;
	public int MaxCount;
	public EatInterAction EatInterAction;
	public override void Play (System.Action end)
	{

		base.Play (end);

		if (EatInterAction.EatCount >= MaxCount) {
			EatInterAction.End();
			ArFind.End();
		}
		End ();
	}
}
