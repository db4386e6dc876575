// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
    [Flags]
    public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2, MotionVectors = 4 }

    // Nothing is drawn: the camera keeps its settings, and converts between world, viewport and
    // screen (Screen's size, or the target texture's) from its transform and lens.
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public bool orthographic;
        public float orthographicSize = 5f;
        public float nearClipPlane = 0.3f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public DepthTextureMode depthTextureMode;
        public RenderTexture targetTexture;
        public Rect rect = new Rect(0, 0, 1, 1);
        [NonSerialized] internal int renderCount;
        [NonSerialized] readonly Dictionary<CameraEvent, List<CommandBuffer>> buffers = new Dictionary<CameraEvent, List<CommandBuffer>>();

        // The first enabled camera tagged "MainCamera" on an active object.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in EngineHost.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy)
                        foreach (Component c in go.components)
                            if (c is Camera && ((Camera)c).enabled) return (Camera)c;
                return null;
            }
        }

        public Rect pixelRect
        {
            get
            {
                float w = targetTexture != null ? targetTexture.width : Screen.width;
                float h = targetTexture != null ? targetTexture.height : Screen.height;
                return new Rect(rect.x * w, rect.y * h, rect.width * w, rect.height * h);
            }
        }
        public float aspect { get { Rect r = pixelRect; return r.height > 0 ? r.width / r.height : 1f; } }

        public Matrix4x4 projectionMatrix
        {
            get
            {
                if (!orthographic) return Matrix4x4.Perspective(fieldOfView, aspect, nearClipPlane, farClipPlane);
                float w = orthographicSize * aspect;
                return Matrix4x4.Ortho(-w, w, -orthographicSize, orthographicSize, nearClipPlane, farClipPlane);
            }
        }

        // Camera space looks down -z, as OpenGL's.
        public Matrix4x4 worldToCameraMatrix
        {
            get
            {
                return Matrix4x4.Scale(new Vector3(1, 1, -1)) * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
            }
        }

        // Half extents of the view at distance 1 (perspective) or of the box (orthographic).
        Vector2 HalfView(float depth)
        {
            float h = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * depth;
            return new Vector2(h * aspect, h);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            Vector2 half = HalfView(orthographic ? 1 : p.z);
            float hx = half.x == 0 ? 1e-7f : half.x, hy = half.y == 0 ? 1e-7f : half.y;
            return new Vector3(p.x / hx / 2 + 0.5f, p.y / hy / 2 + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector2 half = HalfView(position.z);
            Vector3 p = new Vector3((position.x * 2 - 1) * half.x, (position.y * 2 - 1) * half.y, position.z);
            return transform.position + transform.rotation * p;
        }

        public Vector3 ViewportToScreenPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3(r.x + position.x * r.width, r.y + position.y * r.height, position.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            Rect r = pixelRect;
            return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

        /// <summary>
        /// This only counts the calls in renderCount, while Unity draws the scene from this camera
        /// into its target.
        /// </summary>
        public void Render() { renderCount++; }

        public void AddCommandBuffer(CameraEvent evt, CommandBuffer buffer)
        {
            List<CommandBuffer> list;
            if (!buffers.TryGetValue(evt, out list)) buffers[evt] = list = new List<CommandBuffer>();
            list.Add(buffer);
        }
        public void RemoveAllCommandBuffers() { buffers.Clear(); }
        public CommandBuffer[] GetCommandBuffers(CameraEvent evt)
        {
            List<CommandBuffer> list;
            return buffers.TryGetValue(evt, out list) ? list.ToArray() : new CommandBuffer[0];
        }
    }
}
