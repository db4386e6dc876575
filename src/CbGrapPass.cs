/*
 * Builds one command buffer that copies the current render target into a screen-sized temporary
 * texture and exposes it to shaders as _GrabTexture. Registering the buffer under its name makes
 * later calls skip it.
 */
using UnityEngine;
using UnityEngine.Rendering;
using Assets.Script.CommandBuffer;

/// <summary>
/// 截屏的抓取pass，使用需要调用GrapPass的代码
/// 屏幕特效，通过将主相机拷贝之后，重新绘制屏幕，获得后效
/// 
/// </summary>
public class CbGrapPass : CommanderBufferManager
{
    
    public override void CommandImp(Camera cam)
    {
        base.CommandImp(cam);
        if (CheckComandBuffer("Grab screen"))
        {
            CommandBuffer grabPass = new CommandBuffer();
            grabPass.name = "Grab screen";
            CommandBuffers.Add(grabPass.name);


            int screenCopyID = Shader.PropertyToID("_ScreenCopyTexture");
            // Width and height of -1 mean the camera's pixel size.
            grabPass.GetTemporaryRT(screenCopyID, -1, -1, 0, FilterMode.Bilinear);
            grabPass.Blit(BuiltinRenderTextureType.CurrentActive, screenCopyID);
            grabPass.SetGlobalTexture("_GrabTexture", screenCopyID);

            // Runs before transparent objects draw, so the copy holds the opaque scene.
            cam.AddCommandBuffer(CameraEvent.BeforeForwardAlpha, grabPass);
        }
    }


}
