/*
 * Sets texture on the material, as the main texture when TextureName is empty, otherwise under
 * that property name.
 */
using UnityEngine;

public class SetMaterialTextrue : FarmActionBase
{
	public Texture texture;
	public Material mat;
	public string TextureName;
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(TextureName.IsNullOrEmpty()){
			mat.mainTexture=texture;
		}else{

			mat.SetTexture(TextureName,texture);
		}
		End ();
	}
}
