/*
 * Action that assigns one texture to a UI texture and to a renderer's material, whichever are set,
 * then ends.
 */
using UnityEngine;

public class SetUiTexture : FarmActionBase {

	public Texture2D Texture;
	public UITexture UiTexture;
	public Renderer renderer;
	
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(UiTexture)
		{
			UiTexture.mainTexture = Texture;
		}
		if(renderer)
		{
			renderer.material.mainTexture = Texture;
		}
		End();
	}
}
