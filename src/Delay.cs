/*
 * Ends DelaySecound seconds after Play. Stop cancels the pending End, so the scheduled call does
 * not run.
 */
using UnityEngine;

public class Delay : FarmActionBase
{
	public float DelaySecound = 1;
	public override void Play (System.Action end)
	{
		base.Play (end);
		Invoke ("End", DelaySecound);
	}
	public override void Stop ()
	{
		base.Stop ();
		CancelInvoke ("End");
	}
}
