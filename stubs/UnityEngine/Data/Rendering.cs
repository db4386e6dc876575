// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System;
using System.Collections.Generic;

namespace UnityEngine.Rendering
{
    public enum CameraEvent { BeforeForwardOpaque = 10, BeforeForwardAlpha = 16 }

    public enum BuiltinRenderTextureType { None = 0, CurrentActive = 1, CameraTarget = 2 }

    public struct RenderTargetIdentifier
    {
        readonly BuiltinRenderTextureType type;
        readonly int nameID;

        public RenderTargetIdentifier(BuiltinRenderTextureType type) { this.type = type; nameID = -1; }
        public RenderTargetIdentifier(int nameID) { type = BuiltinRenderTextureType.None; this.nameID = nameID; }

        public static implicit operator RenderTargetIdentifier(BuiltinRenderTextureType type) { return new RenderTargetIdentifier(type); }
        public static implicit operator RenderTargetIdentifier(int nameID) { return new RenderTargetIdentifier(nameID); }

        public override string ToString()
        {
            return type != BuiltinRenderTextureType.None ? type.ToString() : Shader.IDToName(nameID);
        }
    }

    // Nothing renders: the buffer keeps each command as a line of text, in order, in Commands.
    public class CommandBuffer
    {
        public string name = "";
        public readonly List<string> Commands = new List<string>();

        void Add(string command, params object[] args)
        {
            Commands.Add(args.Length == 0 ? command : command + " " + string.Join(" ", args));
        }

        public void Clear() { Commands.Clear(); }

        public void GetTemporaryRT(int nameID, int width, int height, int depthBuffer, FilterMode filter)
        {
            Add("GetTemporaryRT", Shader.IDToName(nameID), width, height, depthBuffer, filter);
        }
        public void SetRenderTarget(RenderTargetIdentifier rt) { Add("SetRenderTarget", rt); }
        public void ClearRenderTarget(bool clearDepth, bool clearColor, Color backgroundColor)
        {
            Add("ClearRenderTarget", clearDepth, clearColor, backgroundColor);
        }
        public void Blit(RenderTargetIdentifier source, RenderTargetIdentifier dest) { Add("Blit", source, dest); }
        public void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int submeshIndex, int shaderPass)
        {
            Add("DrawMesh", mesh == null ? "null" : mesh.name, material == null ? "null" : material.name, submeshIndex, shaderPass, matrix);
        }
        public void SetGlobalTexture(string name, RenderTargetIdentifier value) { Add("SetGlobalTexture", name, value); }
    }
}

namespace UnityEngine.Serialization
{
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { this.oldName = oldName; }
        public string oldName { get; private set; }
    }
}

namespace UnityEngine
{
    public static class GL
    {
        // The stand-in device is OpenGL-like, where the GPU matrix equals the camera's.
        public static Matrix4x4 GetGPUProjectionMatrix(Matrix4x4 proj, bool renderIntoTexture) { return proj; }
    }

    public static class Gizmos
    {
        /// <summary>
        /// This draws nothing, while Unity draws the sphere as a gizmo in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class StaticBatchingUtility
    {
        /// <summary>
        /// This leaves the objects as they are, while Unity merges the static meshes under
        /// staticBatchRoot into batches.
        /// </summary>
        public static void Combine(GameObject staticBatchRoot) { }
    }

    public static class QualitySettings
    {
        static readonly string[] levels = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
        static int level = levels.Length - 1;

        public static int GetQualityLevel() { return level; }
        public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, levels.Length - 1); }
    }

    public struct LayerMask
    {
        // The engine's built-in layers; the project defines no others.
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName); }
    }
}
