/*
 * Applies a show/hide mask in which entry i controls layer i, then ends at once. For example,
 * [true, false] shows layer 0 and hides layer 1.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class ControlUILayer : FarmActionBase
{
	public UILayerMananger uiLayerMananger;
	public List<bool> LayerShowMask=new List<bool>();
	public override void Play (System.Action end)
	{
		base.Play (end);
		for (int i=0; i<LayerShowMask.Count; i++) {
			if(LayerShowMask[i]){
				uiLayerMananger.ShowLayer(i);
			}else{
				uiLayerMananger.HideLayer(i);

			}
		}
		End ();

	}
	/// <summary>
	/// Runs Play from the context menu with no end callback.
	/// </summary>
	[ContextMenu("test")]
	public void Test(){

		Play (null);
		
	}
	public void Update(){
	
	}


}
