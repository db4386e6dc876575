using UnityEngine;

/// <summary>
/// Plays an effect clip and ends at once, or after the clip's length when AutoEnd is off. A missing
/// clip just ends.
/// </summary>
public class PlayEffectSound : FarmActionBase
{
	public AudioClip clip;
	public bool AutoEnd=true;
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(clip==null)
		{
			End();
			return;
		}
		GlobeAudio.Instance.PlayEffectSound(clip);
		if(AutoEnd){
			End();
		}else{
			Invoke("End",clip.length);
		}
	}
	public override void Stop ()
	{
		// Cancels the timed End and stops this clip.
		CancelInvoke ("End");
		GlobeAudio.Instance.StopEffectSound (clip);
	}
}
