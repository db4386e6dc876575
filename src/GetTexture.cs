/*
 * Publishes a texture in CurrenTexture each frame for other components, such as SetTexture, to
 * read. Three sources are checked in order: the render camera's target, the AR video, then a plain
 * renderer, and a later source overwrites an earlier one. For video it gives this object's
 * material the ratio of image size to texture size and an MVP matrix, so the shader can map the
 * camera image.
 */
using UnityEngine;

public class GetTexture : MonoBehaviour
{
    public Renderer VideoRenderer;
    public Renderer TextureRender;
    public Camera RenderCamera;
    public Texture CurrenTexture;
    protected Camera ViewCamera;

    public void Start()
    {
        ViewCamera = Camera.main;
    }

    public void Update()
    {
        if (RenderCamera)
        {
            CurrenTexture = RenderCamera.targetTexture;
        }
        if (VideoRenderer)
        {

            // When the AR object is missing or inactive, the whole Update returns, so the
            // TextureRender step below is skipped as well.
            if (SceneManager.Instance.ARBehaviour == null || SceneManager.Instance.ARBehaviour.activeSelf == false)
                return;
            Vuforia.VuforiaRenderer.VideoTextureInfo texInfo = Vuforia.VuforiaRenderer.Instance.GetVideoTextureInfo();
            Vector2 TextureRatio = Vector2.zero;
            // The camera image can fill only part of its texture. A 640-wide image in a 1024-wide
            // texture gives 0.625.
            TextureRatio.x = (float)texInfo.imageSize.x / texInfo.textureSize.x;
            TextureRatio.y = (float)texInfo.imageSize.y / texInfo.textureSize.y;


            var shaderObj = GetComponent<Renderer>();
            if (shaderObj)
            {
                shaderObj.material.SetFloat("_CAMERATEXTURE_RATIO_X", TextureRatio.x);
                shaderObj.material.SetFloat("_CAMERATEXTURE_RATIO_Y", TextureRatio.y);
                shaderObj.material.mainTexture = VideoRenderer.material.mainTexture;
                CopyPatchToTexture();


                CurrenTexture = GetComponent<Renderer>().material.mainTexture;
            }

        }
        if (TextureRender)
        {
            CurrenTexture = TextureRender.material.mainTexture;

        }
    }
    /// <summary>
    /// Virtual so a subclass can choose which object's transform feeds the matrix.
    /// </summary>
    protected virtual void CopyPatchToTexture()
    {
        var MVP = GetMVPMatrix(ViewCamera.gameObject, gameObject);
        gameObject.GetComponent<Renderer>().material.SetMatrix("_MATRIX_MVP", MVP);
    }

    protected Matrix4x4 GetMVPMatrix(GameObject cameraObject, GameObject shaderObject)
    {
        Matrix4x4 A = GL.GetGPUProjectionMatrix(cameraObject.GetComponent<Camera>().projectionMatrix, false);
        Matrix4x4 B = cameraObject.GetComponent<Camera>().worldToCameraMatrix;
        Matrix4x4 C = shaderObject.GetComponent<Renderer>().localToWorldMatrix;
        // Projection times view times model maps object space to clip space. The order matters
        // because the matrices apply from right to left.
        return A*B*C;
    }
}
