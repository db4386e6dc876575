/*
 * Mutes or unmutes the background music according to Mute, then ends at once.
 */
using UnityEngine;

public class MuteBGM : FarmActionBase
{
	public bool Mute;
	public override void Play (System.Action end)
	{
		base.Play (end);
		GlobeAudio.Instance.MuteBGM (Mute);
		End ();
	}
}
