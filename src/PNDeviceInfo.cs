using UnityEngine;

public class PNDeviceInfo : MonoBehaviour {

	/// <summary>
	/// Gets the keychain identifier.用来在Token为空时代替用户ID。IDFV，
	/// (identifierForVendor)同一机器上不同APP对此取值不同，同一APP中的iExtension,Container都为一致；如果用户将属于此APP Vendor的所有APP卸载，则再重新安装后该值会被重置。
	/// </summary>
	/// <value>The keychain identifier.</value>
	public string keychainIdentifier {
		get;
		private set;
	}

	/// <summary>
	/// keychainIdentifier stays null until this runs. GetIdentifier calls it before each read.
	/// </summary>
	public void InitKeychainIdentifier(){
		keychainIdentifier = SystemInfo.deviceUniqueIdentifier;
	}

	public void Log(string str){
		DebugConsole.Log(str);
	}
}
