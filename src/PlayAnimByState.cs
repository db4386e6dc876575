/*
 * On click, plays a named Animator state when LookInterAction's state number equals State and
 * releases the character's pick. A DelayCall later resets that state and re-enables the pick
 * target.
 */
using UnityEngine;
using Assets.Tools.Script.Caller;

public class PlayAnimByState : MonoBehaviour
{

    public Animator anim;
    public int State;
    public string PlayStateName;
    /// <summary>
    /// Never set back to null here, so once DelayCall.Call returns an object, later clicks do
    /// nothing.
    /// </summary>
    DelayCall delay;

    public void OnClick()
    {
        if (anim && delay == null && LookInterAction.Instance.state.StateNum == State)
        {

            anim.Play(PlayStateName);
            LookInterAction.Instance.Animal.character.pick.Release();
            delay = DelayCall.Call(() =>
            {
                LookInterAction.Instance.state.StateNum = 0;
                LookInterAction.Instance.PlayCount();
                LookInterAction.Instance.Animal.pickTarget.SetActive(true);
                LookInterAction.Instance.ReleaseObject();
            }, 3);
        }
    }
}
