/*
 * Each frame, moves the water camera to the main camera's pose and hands its render texture to the
 * water material as _GrabTexture.
 */
using UnityEngine;

public class waterCamera : MonoBehaviour {

	public Camera WaterCamera;
	public Renderer render ;
	// Use this for initialization
	void Start () {
		NewRenderTexture (1024);
	}


	public void NewRenderTexture(int TexWidth){
		// Height follows the screen's aspect. For example, width 1024 on a 1920 by 1080 screen
		// gives 1024 × 0.5625 = 576.
		float aspect = (float)Screen.height / Screen.width;
		WaterCamera.targetTexture = new RenderTexture(TexWidth, (int)(TexWidth * aspect), 16);
	}
	
	// Update is called once per frame
	void Update () {

		WaterCamera.transform.position = Camera.main.transform.position;
		WaterCamera.transform.rotation = Camera.main.transform.rotation;

		this.gameObject.layer = LayerMask.NameToLayer ("Water");

		render.material.SetTexture ("_GrabTexture",WaterCamera.targetTexture);
	}
}
