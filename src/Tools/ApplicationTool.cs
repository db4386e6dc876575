using System;
using System.IO;
using UnityEngine;

namespace Assets.OSPlatform.Tool
{
    public static class ApplicationTool
    {
        /// <summary>
        /// Renders the camera at screen size into a texture, saves it as a JPEG under
        /// Application.persistentDataPath and passes the texture and the file's path.
        /// </summary>
        public static void GetCapture(Camera camera, Action<Texture2D, string> onGet)
        {
            int width = Screen.width, height = Screen.height;
            RenderTexture renderTexture = new RenderTexture(width, height, 24);
            RenderTexture oldTarget = camera.targetTexture, oldActive = RenderTexture.active;
            camera.targetTexture = renderTexture;
            camera.Render();
            RenderTexture.active = renderTexture;
            Texture2D texture = new Texture2D(width, height, TextureFormat.RGB24, false);
            texture.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            texture.Apply();
            camera.targetTexture = oldTarget;
            RenderTexture.active = oldActive;
            UnityEngine.Object.Destroy(renderTexture);
            string fileName = Path.Combine(Application.persistentDataPath, "Capture" + DateTime.Now.ToString("yyyyMMddHHmmss") + ".jpg");
            File.WriteAllBytes(fileName, texture.EncodeToJPG());
            onGet(texture, fileName);
        }
    }
}
