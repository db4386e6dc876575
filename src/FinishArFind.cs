/*
 * Ends the AR find interaction, by default through its immediate path, then ends this action.
 */
using UnityEngine;

public class FinishArFind : FarmActionBase
{
	public ARFindInterAction ArFind;
	public bool Immediatly=true;
	public override void Play (System.Action end)
	{
		base.Play (end);
		if (Immediatly) {
			ArFind.EndImmediatly ();
		} else {
			ArFind.End();
		}
		End ();
	}
}
