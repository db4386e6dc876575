/*
 * Activates and starts the sprite animation, then ends without waiting for it.
 */
using UnityEngine;

public class PlayUIspriteAnim : FarmActionBase
{
	public UISpriteAnimation Animation;

	public override void Play (System.Action end)
	{
		base.Play (end);
		Animation.gameObject.SetActive(true);
		Animation.Play ();
		End ();
	}
}
