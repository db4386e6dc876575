using UnityEngine;
using UnityEngine.Rendering;
using Assets.Script.CommandBuffer;
using System.Collections.Generic;
namespace Assets.Script.CommandBuffer
{
    public class CbGbuffer : CommanderBufferManager
    {
        public Shader NormalShader;
        public Material NormalMaterial;
        public List<MeshFilter> trans = new List<MeshFilter>();

        //在 commandBufferManager中已经调用，最好用这个来初始化一次
        public  override void CommandImp(Camera cam)
        {
            base.CommandImp(cam);
            // The name guard stops a second copy of this pass being added to the camera.
            if (CheckComandBuffer("drawGbuffer"))
            {
                if (!NormalMaterial)
                {
                    NormalMaterial = new Material(NormalShader);
                    NormalMaterial.hideFlags = HideFlags.HideAndDontSave;
                }

                UnityEngine.Rendering.CommandBuffer cb = new UnityEngine.Rendering.CommandBuffer();
                cb.name = "drawGbuffer";
                CommandBuffers.Add(cb.name);
                cam.AddCommandBuffer(CameraEvent.BeforeForwardOpaque, cb);


                int gb = Shader.PropertyToID("_GBufferScreenCopyTexture");

                // Width and height of -1 size the temporary target to the camera's pixel size, so
                // the normal copy lines up with the screen.
                cb.GetTemporaryRT(gb, -1, -1, 0, FilterMode.Bilinear);

                cb.SetRenderTarget(gb);
                // Cleared to black with depth, so pixels not covered by any listed mesh read as
                // zero normal.
                cb.ClearRenderTarget(true, true, Color.black);

                Matrix4x4 modelMatrix = Matrix4x4.identity;

                foreach (var v in trans)
                {
                    // The mesh's whole world transform, so a mesh under a scaled parent draws at its
                    // size on screen.
                    modelMatrix = v.transform.localToWorldMatrix;
                    cb.DrawMesh(v.mesh, modelMatrix, NormalMaterial, 0, 0);

                }
                // Switching back to the camera target before forward opaque lets the normal scene
                // draw where it would have; the current target is still the normal copy here.
                cb.SetRenderTarget(BuiltinRenderTextureType.CameraTarget);

                cb.SetGlobalTexture("_GBufferTexture", gb);

            }




        }
        
    }


}
