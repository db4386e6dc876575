/*
 * Shows the finish layer with IconName's sprite and plays the sound before the base dialog runs.
 */
using UnityEngine;
using Assets.Script.MulityLanguage;
public class LessonFinish : ShowDialog {

	public UISprite UiSprite;
	public string IconName;
	public UILayerData UiLayer;
	public PlayEffectSound sound;

	public override void Play (System.Action end)
	{
		UiLayer.Show();
		UiSprite.spriteName=IconName;
		sound.PlayWithoutEnd();
		base.Play (end);
	}
	public override void End ()
	{
		// The layer is hidden only on the End call in which process equals MaxProcess() - 1.
		if (process==MaxProcess()-1) {
			UiLayer.Hide();
		}	

		base.End ();

	}

}
