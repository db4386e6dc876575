/*
 * On start, registers the app names with OSPNative and requests the device identifier without a
 * callback; the context-menu test logs it instead.
 */
using UnityEngine;


public class OSPIniter : MonoBehaviour {
	public string appEnglishName = "Kaleeto";
	public string appName = "Kaleeto";
	public string wechatAppId = "YOUR_WECHAT_APP_ID";
	public string cache;
	private void Start(){
		OSPNative.Init (appEnglishName, appName);
		// Must follow Init, which creates the device-info component that GetIdentifier reads.
		OSPNative.GetIdentifier (null);
	}

	[ContextMenu("TestGetIdentifier")]
	public void TestGetIdentifier(){
		OSPNative.GetIdentifier (delegate(string obj) {
			Debug.Log(obj);
		});
	}
}
