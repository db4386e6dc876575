/*
 * Reapplies a stored lightmap index and scale-offset to the attached renderer on Awake. Each frame
 * it pushes two class-wide static values into the renderer's shared materials: LMLerp into the
 * colour alpha and Snow into any _Snow property. ExecuteInEditMode makes these callbacks run in
 * the editor too. GetLightingMapInfo reads the renderer's current values back in LMInfo's shape.
 */
using UnityEngine;
using System;

[ExecuteInEditMode]
public class BindLightingMap : MonoBehaviour 
{
    [System.Serializable]        
    public class LightMapInfo
    {
        [SerializeField]
        public int lightmapIndex;

        [SerializeField]
        public Vector4 lightmapScaleOffset;


        /// <summary>
        /// Requires a non-null info. Compares both fields, and Vector4 equality is approximate.
        /// </summary>
        public bool Equal(LightMapInfo info)
        {
            return lightmapIndex == info.lightmapIndex && lightmapScaleOffset == info.lightmapScaleOffset;
        }

    }

    public LightMapInfo LMInfo = new LightMapInfo();

    new Renderer renderer;
    /// <summary>
    /// LMLerp and Snow are shared by every instance. Each instance keeps its own current copy, so
    /// materials are rewritten only after the static value changes.
    /// </summary>
    public static float LMLerp = 0;
    float LMcurrent = 0;
    public static float Snow;
    float Snowcurrent;
    public void Awake()
    {
        if (renderer == null)
        { 
            renderer =   this.GetComponent<Renderer>();
        }

        if (renderer)
        {
            SetLightingMapInfo();
        }
    }

    public void Update()
    {
        if (renderer)
        {
            if (LMcurrent != LMLerp)
            { 
                // sharedMaterials edits the material assets themselves, so every renderer using
                // them sees the new alpha.
                foreach (Material mat in renderer.sharedMaterials)
                {
                    mat.color = new Color(mat.color.r, mat.color.g, mat.color.b, LMLerp);
                }
                LMcurrent = LMLerp;
            }


            if (Snowcurrent != Snow)
            {
                foreach (Material mat in renderer.sharedMaterials)
                {
                    if (mat.HasProperty("_Snow"))
                    {
                        mat.SetFloat("_Snow", Snow);
                    }
                }
                Snowcurrent = Snow;
            }
        }
    } 

    public LightMapInfo GetLightingMapInfo()
    {
        if (renderer)
        {
            return new LightMapInfo()
            {
                lightmapScaleOffset = renderer.lightmapScaleOffset,                
                lightmapIndex = renderer.lightmapIndex
            };   
        }
        // Null when no Renderer is on this object.
        return null;
    }

    public void SetLightingMapInfo()
    {

        if (renderer)
        {
            renderer.lightmapScaleOffset = LMInfo.lightmapScaleOffset;
            renderer.lightmapIndex = LMInfo.lightmapIndex;
          
        }

    }
}
