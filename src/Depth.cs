using UnityEngine;

[ExecuteInEditMode]
public class Depth : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
       
        // OR keeps any depth-normals or motion flags already set while making _CameraDepthTexture
        // available.
        GetComponent<Camera>().depthTextureMode |=  DepthTextureMode.Depth;
    }
	
    // Update is called once per frame
    void Update()
    {
     
     
    }
}
