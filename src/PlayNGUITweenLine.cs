/*
 * Starts every listed NGUI tweener at once and finishes after each has called End. Play's own call
 * is counted too, in process against maxprocess.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayNGUITweenLine : FarmActionBase
{
	public List<UITweener> Tweeners=new List<UITweener>();
	protected int process;
	public bool Forward=true;
	protected int maxprocess = 1;
	public override void Play (System.Action end)
	{
		base.Play (end);
		process=0;
		// One End per tweener plus one from Play, so three tweeners need four calls; empty slots are
		// not counted.
		maxprocess=1+Tweeners.FindAll(t=>t).Count;
		foreach(UITweener tweener in Tweeners){
			if(tweener){
				Debug.Log("["+ActionName+"]"+process+"/"+maxprocess+" PLAY ");
				tweener.gameObject.SetActive(true);
				tweener.SetOnFinished(this.End);
				if(Forward){
					if(tweener.direction == AnimationOrTween.Direction.Forward){
						tweener.ResetToBeginning();
					}
					tweener.PlayForward();
				}else{
					if(tweener.direction == AnimationOrTween.Direction.Reverse){
						tweener.ResetToBeginning();
					}
					tweener.PlayReverse();
				}
				
			}
			
		}
		// With an empty or all-null list, maxprocess is 1 and this call ends the action
		// immediately.
		End();
	}
	void PlayNext(){
		
	}
	public override void End ()
	{
		// Calls past maxprocess do not reach the base End again, since only equality is tested.
		process++;
		Debug.Log("["+ActionName+"]"+process+"/"+maxprocess+" END");
		if(process==maxprocess){
			base.End ();
		}
	}
}
