/*
 * Takes the view camera and video renderer from SceneManager until both are set, then runs the
 * base texture update. The matrix uses mvpPannel's transform instead of this object's.
 */
using UnityEngine;

public class GetTexture4ARDraw : GetTexture
{
    public GameObject mvpPannel;
    public new void  Update()
    {
        if (ViewCamera == null || VideoRenderer == null)
        {
            ViewCamera = SceneManager.Instance.ARDrawViewCamera;
            VideoRenderer = SceneManager.Instance.ARDrawVideoRenderer;
        }
        else
        {
            // Each frame, removes this object's layer from the view camera's culling mask, so that
            // camera does not draw this object.
            ViewCamera.cullingMask &= ~(1 << gameObject.layer);
            base.Update();
        }
        
    }
    protected override void CopyPatchToTexture()
    {
        var MVP = GetMVPMatrix(ViewCamera.gameObject, mvpPannel);
        gameObject.GetComponent<Renderer>().material.SetMatrix("_MATRIX_MVP", MVP);
    }
}
