using System;
using UnityEngine;

/// <summary>
/// A draggable UI handle that moves the view box's target in proportion to its own local position
/// and drives LookInterAction's state. A press in state 0 moves the state to 1. A release within
/// Range of the start position calls OnRelease and returns the state to 0; a release farther away
/// calls OnReleaseOnGround and sets it to 2.
/// </summary>
public class UIViewTarget : MonoBehaviour {
    public ViewBox viewBox;

    public Action<UIViewTarget> OnDragAction;
    
    public Action<UIViewTarget> OnRelease;
    
    public Action<UIViewTarget> OnReleaseOnGround;
    public Action<UIViewTarget> DragUI;
        
    public Vector3 startPostion;
    
    public float Delta = 0.1f;

    public float Range = 100;
	
	// Use this for initialization
	public void Start()
	{
	    startPostion = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	    if (viewBox == null) {
	        viewBox = SceneManager.Instance.dogViewBox;
	    }
	    else {
	        Camera c = SceneManager.Instance.ARDrawViewCamera;
	        float angelcenter = c.fieldOfView;
	        // Scale factor 1/sin(fov): with a 60° field of view it is about 1.155, so a handle
	        // offset of 100 with Delta 0.1 moves the target about 11.5.
	        float f =  1/Mathf.Sin(angelcenter * Mathf.Deg2Rad);
	        viewBox.ViewTarget.transform.localPosition = transform.localPosition *Delta *f;
	    }
	}
	
	void OnDrag(Vector2 delta)
	{
	    if (LookInterAction.Instance.state.StateNum == 1 && OnDragAction != null)
	    {
	        OnDragAction(this);
	    }
	}
	
	void OnPress(bool pressed)
	{
	    if (LookInterAction.Instance.state.StateNum == 0 && pressed)
	    {
	        LookInterAction.Instance.state.StateNum = 1;
	    } 
	    // This check runs right after the press branch, but only a release (pressed false) can
	    // pass it.
	    if (LookInterAction.Instance.state.StateNum == 1 && !pressed)
	    {
	        if (Vector3.Distance(transform.localPosition,startPostion) < Range)
	        {
	            // The state changes only when the matching callback is set; with no callback, it
	            // stays 1.
	            if (OnRelease != null)
	            {
	                OnRelease(this);
	                LookInterAction.Instance.state.StateNum = 0;
	            }
	        }
	        else
	        {
	            if (OnReleaseOnGround != null)
	            {
	                OnReleaseOnGround(this);
	                LookInterAction.Instance.state.StateNum = 2;

	            }
	        }
	    }
	}
}
