/*
 * Starts app activation and ends only when its callback runs. The callback shows the returned code
 * appended to the ActiveCount error text.
 */
using UnityEngine;
using Assets.Script.MulityLanguage;
using Assets.Script.Activation;
public class ControlActivation : FarmActionBase
{
	public override void Play (System.Action end)
	{
		base.Play (end);
		Activation.ActivateApp(code=>{
			DebugConsole.Log("[ActivateApp]");
			GlobleMessage.Instance.ShowError(ErrorTextString.ActiveCount+code);
			End();
		});

	}
	public override void End ()
	{
		base.End ();

	}
}
