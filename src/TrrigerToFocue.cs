/*
 * Asks the camera for one autofocus 5 seconds after Start, then every 2 seconds and on every
 * mouse-button release. It does so only while no interaction track is current.
 */
using UnityEngine;

public class TrrigerToFocue : MonoBehaviour
{

	private void Start ()
	{
	    InvokeRepeating("Trriger",5,2);
	}
	
	private void Update ()
	{
	    if (Input.GetMouseButtonUp(0))
	    {
	        Trriger();
	    }
	}

    public void Trriger()
    {

        if (InterActionTrack.CurrentTrack == null)
        {
            Vuforia.CameraDevice.Instance.SetFocusMode(Vuforia.CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO);
        }

    }
}
