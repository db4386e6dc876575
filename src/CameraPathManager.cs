/*
 * Plays a camera path once and keeps the UI camera disabled while it runs. PlayAnim and PlayBack
 * subscribe onFinish to the animator's finish event, and onFinish unsubscribes and turns the UI
 * camera back on when the path ends.
 */
using UnityEngine;

public class CameraPathManager : MonoBehaviour {
    public CameraPathAnimator currentAnimator;
    public UICamera UiCamera;
    public void PlayAnim(CameraPathAnimator animator)
    {
        currentAnimator = animator;
        currentAnimator.animationMode = CameraPathAnimator.animationModes.once;

        currentAnimator.AnimationFinishedEvent += onFinish;
        if (UiCamera)
        {
            UiCamera.enabled = false;
        }
        currentAnimator.Play();
    }

    void onFinish()
    {
        currentAnimator.AnimationFinishedEvent -= onFinish;
        if (UiCamera)
        {
            UiCamera.enabled = true;
        }
    }

    public void PlayAnim()
    {
        if (currentAnimator)
        {
            PlayAnim(currentAnimator);
        }
    }

    public void PlayBack()
    {
        if (UiCamera)
        {
            UiCamera.enabled = false;
        }
        // Flips the direction of the current animator before replaying it; currentAnimator must
        // already be set.
        currentAnimator.Reverse();
        currentAnimator.Play();
        currentAnimator.AnimationFinishedEvent += onFinish;
    }
}
