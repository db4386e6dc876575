// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.IO;

namespace UnityEngine
{
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture : Object
    {
        public int width { get; internal set; }
        public int height { get; internal set; }

        internal Texture() { name = ""; }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;
        public int depth;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
            this.depth = depth;
        }
    }

    // Pixels are kept row by row from the bottom, as the engine does.
    public class Texture2D : Texture
    {
        // Nothing is drawn, so the screen (or render target) that ReadPixels reads is plain grey.
        static readonly Color32 screenColor = new Color32(128, 128, 128, 255);

        Color32[] pixels;
        public TextureFormat format { get; private set; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// mipmap is ignored and no mip levels are kept, while Unity builds a mip chain when it is
        /// true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            pixels = new Color32[width * height];
        }

        public Color GetPixel(int x, int y)
        {
            // Coordinates out of range are always clamped here, while Unity clamps or repeats them
            // according to the texture's wrapMode.
            x = Mathf.Clamp(x, 0, width - 1);
            y = Mathf.Clamp(y, 0, height - 1);
            return pixels[y * width + x];
        }

        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height; y++)
                for (int x = 0; x < (int)source.width; x++)
                    if (x + destX < width && y + destY < height) pixels[(y + destY) * width + x + destX] = screenColor;
        }

        /// <summary>
        /// This does nothing because nothing is uploaded, while Unity copies the pixels to the GPU.
        /// </summary>
        public void Apply() { }

        // Reads a PNG or JPEG (StbImageSharp) and takes its size.
        public bool LoadImage(byte[] data)
        {
            StbImageSharp.ImageResult image;
            try { image = StbImageSharp.ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha); }
            catch (Exception) { return false; }
            width = image.Width;
            height = image.Height;
            format = TextureFormat.RGBA32;
            pixels = new Color32[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    int i = ((height - 1 - y) * width + x) * 4;
                    pixels[y * width + x] = new Color32(image.Data[i], image.Data[i + 1], image.Data[i + 2], image.Data[i + 3]);
                }
            return true;
        }

        public byte[] EncodeToJPG() { return EncodeToJPG(75); }
        public byte[] EncodeToJPG(int quality)
        {
            byte[] rgb = new byte[width * height * 3];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    Color32 c = pixels[(height - 1 - y) * width + x];
                    int i = (y * width + x) * 3;
                    rgb[i] = c.r;
                    rgb[i + 1] = c.g;
                    rgb[i + 2] = c.b;
                }
            using (MemoryStream stream = new MemoryStream())
            {
                new StbImageWriteSharp.ImageWriter().WriteJpg(rgb, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlue, stream, quality);
                return stream.ToArray();
            }
        }
    }
}
