using UnityEngine;

/// <summary>
/// Replays an effect clip every secound seconds while Repeat is set.
/// </summary>
public class PlayEffectSoundAuto : MonoBehaviour
{
	public AudioClip clip;
	public bool Repeat=true;
	public float secound=3f;
	/// <summary>
	/// Starting above the default secound of 3 makes the first Update play the clip at once.
	/// </summary>
	private float count=5f;
	public void Update ()
	{
		if(Repeat){
			count+=Time.deltaTime;
			if(count>secound){
				Play ();
				count=0;
			}
		
		}

	}
	public void Play ()
	{
		GlobeAudio.Instance.PlayEffectSound(clip);
	}
	public void Stop ()
	{
		
		GlobeAudio.Instance.StopEffectSound (clip);
	}
}
