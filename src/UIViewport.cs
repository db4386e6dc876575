using UnityEngine;

/// <summary>
/// OpenGL projects flip the camera's viewport rectangle. Unfortunately unity doesn't do it automatically,
/// so when you create a viewport rectangle 0,0,1,1, it will be flipped when it's time to render it.
/// To counter this effect, I created 'UIViewport'. It keeps track of another camera and matches its rectangle.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right point gives the rect's lower edge. For
			// example, on a 1000x800 screen with tl (100,600) and br (500,200), the rect is (0.1,
			// 0.25, 0.4, 0.5).
			Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height, (br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			// A full-height rect (1) gives fullSize. Half the screen height halves it.
			float param = fullSize * rect.height;

			// Values are assigned only when they differ, so the camera is not rewritten every
			// frame.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != param) mCam.orthographicSize = param;
		}
	}
}
