// Stand-in for the Vuforia SDK's camera: not Vuforia; its picture is the image file named by VUFORIA_CAMERA_IMAGE.
using System;
using System.IO;
using StbImageSharp;

namespace Vuforia
{
    /// <summary>
    /// Camera singleton that starts already initialised and started, so Init returns false until
    /// Deinit has run. GetFrame decodes the file to RGB and reuses the decoded image until its path
    /// or last write time changes. VuforiaRenderer rounds each frame side up to a power of two, so
    /// 640×480 gives a 1024×512 texture, and it reports zeros when there is no frame.
    /// </summary>
    public class CameraDevice
    {
        public enum CameraDirection { CAMERA_BACK, CAMERA_FRONT }
        public enum FocusMode { FOCUS_MODE_NORMAL, FOCUS_MODE_TRIGGERAUTO }

        static readonly CameraDevice instance = new CameraDevice();
        CameraDirection direction = CameraDirection.CAMERA_BACK;
        FocusMode focusMode;
        bool initialized = true;
        bool started = true;
        string picturePath;
        DateTime pictureTime;
        ImageResult picture;

        public static CameraDevice Instance
        {
            get { return instance; }
        }

        public CameraDirection GetCameraDirection()
        {
            return direction;
        }

        public bool Init(CameraDirection cameraDirection)
        {
            if (initialized) return false;
            direction = cameraDirection;
            initialized = true;
            return true;
        }

        public bool Deinit()
        {
            started = initialized = false;
            return true;
        }

        public bool Start()
        {
            if (!initialized) return false;
            started = true;
            return true;
        }

        public bool Stop()
        {
            started = false;
            return true;
        }

        public bool SetFocusMode(FocusMode mode)
        {
            focusMode = mode;
            return true;
        }

        public bool GetFrame(out byte[] rgb, out int width, out int height)
        {
            rgb = null;
            width = height = 0;
            string path = Environment.GetEnvironmentVariable("VUFORIA_CAMERA_IMAGE");
            if (!started || string.IsNullOrEmpty(path) || !File.Exists(path)) return false;
            DateTime time = File.GetLastWriteTimeUtc(path);
            if (picture == null || path != picturePath || time != pictureTime)
            {
                picture = ImageResult.FromMemory(File.ReadAllBytes(path), ColorComponents.RedGreenBlue);
                picturePath = path;
                pictureTime = time;
            }
            rgb = picture.Data;
            width = picture.Width;
            height = picture.Height;
            return true;
        }
    }

    public class VuforiaRenderer
    {
        public struct Vec2I
        {
            public int x;
            public int y;

            public Vec2I(int x, int y)
            {
                this.x = x;
                this.y = y;
            }
        }

        public struct VideoTextureInfo
        {
            public Vec2I textureSize;
            public Vec2I imageSize;
        }

        static readonly VuforiaRenderer instance = new VuforiaRenderer();

        public static VuforiaRenderer Instance
        {
            get { return instance; }
        }

        public VideoTextureInfo GetVideoTextureInfo()
        {
            byte[] rgb;
            int width, height;
            VideoTextureInfo info = new VideoTextureInfo();
            if (CameraDevice.Instance.GetFrame(out rgb, out width, out height))
            {
                info.imageSize = new Vec2I(width, height);
                info.textureSize = new Vec2I(PowerOfTwo(width), PowerOfTwo(height));
            }
            return info;
        }

        static int PowerOfTwo(int n)
        {
            int p = 1;
            while (p < n) p *= 2;
            return p;
        }
    }
}
