/*
 * Action that shows a notice, activates the AR object one second later through Invoke, and ends
 * without waiting.
 */
using UnityEngine;

public class StartArCamera : FarmActionBase {
	
	public GameObject ArBehaviour;
	
	public override void Play (System.Action end)
	{
		base.Play (end);
		GlobleMessage.Instance.ShowNotice("正在打开照相机...",2f);
		Invoke("openCamera",1);
		End();
	}

    void openCamera()
    {
        ArBehaviour.SetActive(true);
    }
}
