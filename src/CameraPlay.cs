/*
 * Plays a camera path forward or in reverse through the scene's camera path manager. The action
 * ends when the current animator's AnimationFinishedEvent fires.
 */
using UnityEngine;

public class CameraPlay : FarmActionBase
{
	public CameraPathAnimator PathAnimator;
	public bool Forward=true;
	public override void Play (System.Action end)
	{
		base.Play (end);
		if (Forward) {
			if(PathAnimator){
				SceneManager.Instance.cameraPathManager. currentAnimator=PathAnimator;
			}
			SceneManager.Instance.cameraPathManager. PlayAnim ();
			// The handler is attached to whichever animator is current after the optional swap, so
			// a set PathAnimator is the one listened to.
			SceneManager.Instance.cameraPathManager.currentAnimator.AnimationFinishedEvent+=camerAnimFinish;
		} else {

			if(PathAnimator){
				SceneManager.Instance.cameraPathManager. currentAnimator=PathAnimator;
			}
			SceneManager.Instance.cameraPathManager. PlayBack ();
			SceneManager.Instance.cameraPathManager.currentAnimator.AnimationFinishedEvent+=camerAnimFinish;

		}
	}

	void camerAnimFinish(){
		// Removing the handler first means a later run of this animator does not call End on this
		// action again.
		SceneManager.Instance.cameraPathManager.currentAnimator.AnimationFinishedEvent-=camerAnimFinish;
		End ();
	}
}
