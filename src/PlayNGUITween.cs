/*
 * Plays NGUI tweeners and an optional UIPlayTween together and finishes only after all of them
 * report back. Each finish callback, and Play itself, calls End. End counts these calls in process
 * and passes to the base End only when the count reaches maxprocess. Stop resets the tweeners and
 * clears their callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayNGUITween : FarmActionBase
{
	public UIPlayTween PlayTween;
	public List<UITweener> Tweeners=new List<UITweener>();
	protected int process;
	public bool Forward=true;
	private int maxprocess = 1;
	public override void Play (System.Action end)
	{
		base.Play (end);
		process=0;
		// Example: two tweeners and a PlayTween give 1 + 2 + 1 = 4 calls; empty slots are not counted.
		maxprocess=MaxProcess();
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
		if(PlayTween){
			PlayTween.gameObject.SetActive(true);
			PlayTween.resetOnPlay=true;
			PlayTween.Play(Forward);
			// The finish list is cleared after Play and then given only this action's End.
			PlayTween.onFinished.Clear();
			PlayTween.onFinished.Add(new EventDelegate( this.End));
		}
		// This call supplies the 1 in MaxProcess. With no tweeners and no PlayTween, it finishes
		// the action at once.
		End();
	}
	protected virtual int MaxProcess(){
		return 1+Tweeners.FindAll(t=>t).Count+(PlayTween?1:0);
		
	}
	public override void End ()
	{
		// Because only equality is checked, extra calls past maxprocess never reach the base End
		// again.
		process++;
		Debug.Log("["+ActionName+"]"+process+"/"+maxprocess+" END");
		if(process==maxprocess){
			base.End ();
		}
	}
	public override void Stop ()
	{
		base.Stop ();
		foreach(UITweener tweener in Tweeners){
			if(tweener){
				tweener.ResetToBeginning();
				tweener.onFinished.Clear();
			}
		}
		if(PlayTween){
			
			PlayTween.onFinished.Clear();
		}
		process=0;
	}
	
}
