// Stand-in for the Unity engine (UnityEngine): not the engine; lets the scripts run without it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object
    {
        static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        static readonly List<string> idNames = new List<string> { "" };

        Shader() { }

        // Ids start at 1 and stay the same for a name while the program runs.
        public static int PropertyToID(string name)
        {
            int id;
            if (!ids.TryGetValue(name, out id))
            {
                ids[name] = id = idNames.Count;
                idNames.Add(name);
            }
            return id;
        }

        internal static string IDToName(int id) { return id > 0 && id < idNames.Count ? idNames[id] : "#" + id; }
    }

    // Keeps its values by property id; HasProperty is true for the ones set.
    public class Material : Object
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();
        int queue = -1;

        public Shader shader;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader != null ? shader.name : "";
        }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            queue = source.queue;
            foreach (KeyValuePair<int, object> v in source.values) values[v.Key] = v.Value;
        }

        // -1 means the shader's queue; these shaders sit in the geometry queue (2000).
        public int renderQueue { get { return queue < 0 ? 2000 : queue; } set { queue = value; } }

        public Color color { get { return HasProperty("_Color") ? GetColor("_Color") : Color.white; } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        public bool HasProperty(string name) { return HasProperty(Shader.PropertyToID(name)); }
        /// <summary>
        /// Unity answers from the properties the shader declares, so there a property that was
        /// never set can still be true, and one that is set but not declared is false.
        /// </summary>
        public bool HasProperty(int nameID) { return values.ContainsKey(nameID); }

        T Get<T>(int id)
        {
            object v;
            return values.TryGetValue(id, out v) && v is T ? (T)v : default(T);
        }

        public void SetFloat(string name, float value) { values[Shader.PropertyToID(name)] = value; }
        /// <summary>
        /// A property that was never set reads as the type's default here (0, a clear colour, a
        /// zero matrix or null), where Unity gives the shader's default value.
        /// </summary>
        public float GetFloat(string name) { return Get<float>(Shader.PropertyToID(name)); }
        public void SetColor(string name, Color value) { values[Shader.PropertyToID(name)] = value; }
        public Color GetColor(string name) { return Get<Color>(Shader.PropertyToID(name)); }
        public void SetMatrix(string name, Matrix4x4 value) { values[Shader.PropertyToID(name)] = value; }
        public Matrix4x4 GetMatrix(string name) { return Get<Matrix4x4>(Shader.PropertyToID(name)); }
        public void SetTexture(string name, Texture value) { SetTexture(Shader.PropertyToID(name), value); }
        public void SetTexture(int nameID, Texture value) { values[nameID] = value; }
        public Texture GetTexture(string name) { return GetTexture(Shader.PropertyToID(name)); }
        public Texture GetTexture(int nameID) { return Get<Texture>(nameID); }
    }

    public class Renderer : Component
    {
        Material[] mats = new Material[0];
        bool instanced;

        public bool enabled = true;
        public bool castShadows = true;
        public bool receiveShadows = true;
        public int lightmapIndex = -1;
        public Vector4 lightmapScaleOffset = new Vector4(1, 1, 0, 0);

        public Matrix4x4 localToWorldMatrix { get { return transform.localToWorldMatrix; } }

        public Material sharedMaterial
        {
            get { return mats.Length > 0 ? mats[0] : null; }
            set
            {
                if (mats.Length == 0) mats = new Material[1];
                mats[0] = value;
                instanced = false;
            }
        }
        public Material[] sharedMaterials
        {
            get { return (Material[])mats.Clone(); }
            set { mats = (Material[])value.Clone(); instanced = false; }
        }

        // Reading material(s) gives this renderer its own copies of the shared ones, once.
        public Material material
        {
            get { Instance(); return sharedMaterial; }
            set { sharedMaterial = value; instanced = true; }
        }
        public Material[] materials
        {
            get { Instance(); return sharedMaterials; }
            set { sharedMaterials = value; instanced = true; }
        }

        void Instance()
        {
            if (instanced) return;
            for (int i = 0; i < mats.Length; i++)
                if (mats[i] != null)
                {
                    Material m = new Material(mats[i]);
                    m.name = mats[i].name + " (Instance)";
                    mats[i] = m;
                }
            instanced = true;
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public float time = 5f;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
        public Vector2[] uv = new Vector2[0];
        public Vector3[] normals = new Vector3[0];
        public Color[] colors = new Color[0];

        public Mesh() { name = ""; }

        public void Clear()
        {
            vertices = new Vector3[0];
            triangles = new int[0];
            uv = new Vector2[0];
            normals = new Vector3[0];
            colors = new Color[0];
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        /// <summary>
        /// This getter returns the shared mesh itself. Unity's mesh getter makes a copy of it for
        /// this filter on first use.
        /// </summary>
        public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    public class WindZone : Component
    {
        public float windMain = 1f;
    }
}
