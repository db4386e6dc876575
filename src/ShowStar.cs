/*
 * Action that shows starCount stars and ends at once.
 */
using UnityEngine;

public class ShowStar : FarmActionBase {

	public int starCount;
	
	public override void Play (System.Action end)
	{
		base.Play (end);
        Stars.Star(starCount);
        End();
	}
}
