using UnityEngine;

/// <summary>
/// Starts Clip as the background music and ends this action at once.
/// </summary>
public class PlayBGMAction : FarmActionBase
{
	public AudioClip Clip;

	public override void Play (System.Action end)
	{
		base.Play (end);
		GlobeAudio.Instance.PlayBGM (Clip);
		End ();
	}
}
