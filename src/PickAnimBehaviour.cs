/*
 * Raises OnPickOver whenever the Animator leaves the state this behaviour is attached to.
 */
using System;
using UnityEngine;

public class PickAnimBehaviour : StateMachineBehaviour
{
    public Action OnPickOver;
    public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        Debug.Log("OnPickOver");
        if(OnPickOver!=null)
        OnPickOver();
    }

}
