/*
 * While the left mouse button is held, the object follows the pointer, using the camera tagged
 * MainCamera found at Start.
 */
using UnityEngine;

public class CatchFishUI : MonoBehaviour
{
    private Camera camera;
	public void Start ()
	{
       var cameraObj =  GameObject.FindWithTag("MainCamera");
	    if (cameraObj)
	    {
	       camera = cameraObj.GetComponent<Camera>();
	    }
	}
	
	void Update ()
	{
	    if (Input.GetMouseButton(0) && camera)
	    {
	        Debug.Log(Input.mousePosition);
	        var mouse = Input.mousePosition;
	        // Reuses the object's current depth from the camera, so the pointer changes only its
	        // on-screen position and the distance stays the same.
	        mouse.z = camera.WorldToScreenPoint(transform.position).z;
	        transform.position = camera.ViewportToWorldPoint(camera.ScreenToViewportPoint(mouse));
	    }
	}
}
