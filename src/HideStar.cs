/*
 * Hides the stars through the static Stars class, then ends at once.
 */
using UnityEngine;

public class HideStar : FarmActionBase
{
	public override void Play (System.Action end)
	{
		base.Play (end);
		Stars.Hide ();
		End ();
	}
}
