/*
 * Each frame, copies a GetTexture's CurrenTexture onto a renderer's shared material, which changes
 * every object using that material, and onto an NGUI texture.
 */
using UnityEngine;

public class SetTexture : MonoBehaviour
{
    public GetTexture getTexture;
    public Renderer renderer;
    public UITexture UiTexture;
	
	public void Update ()
	{
	    if (renderer)
	    {
	        renderer.sharedMaterial.mainTexture = getTexture.CurrenTexture;
	    }
        if (UiTexture)
        {
            UiTexture.mainTexture = getTexture.CurrenTexture;
        }
	}
}
