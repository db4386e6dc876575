/*
 * Static facade over one persistent GameObject that holds the device-info and save-file
 * components. Init must run before SaveToAlbum or GetIdentifier, because both dereference those
 * components. A capture goes from GetCapture through ApplicationTool to a caller-supplied handler
 * such as SaveToAlbum. SaveToAlbum names the file from the English app name and the current time,
 * then passes it to the save-file component.
 */
using UnityEngine;
using System;
using Assets.OSPlatform.Tool;

public class OSPNative{

	public static string appEnglishName;
	public static string appChineseName;
	public static string cacheString;
	private static PNDeviceInfo _pnDeviceInfo;
	private static PNSaveFile _pnSaveFile;


	/// <summary>
	/// Only the first call creates the persistent GameObject and its components; later calls set the
	/// names.
	/// </summary>
	public static void Init(string appEnglishName,string appChineseName){
		OSPNative.appEnglishName = appEnglishName;
		OSPNative.appChineseName = appChineseName;
		if (_pnDeviceInfo != null && _pnSaveFile != null) {
			return;
		}
		GameObject gobj = new GameObject ("OSPNative");
		if (_pnDeviceInfo == null) {
			_pnDeviceInfo = gobj.AddComponent<PNDeviceInfo> ();
		}
		if (_pnSaveFile == null) {
			_pnSaveFile = gobj.AddComponent<PNSaveFile> ();
		}
		// Keeps the components alive across scene loads so the cached static references stay
		// valid.
		GameObject.DontDestroyOnLoad (gobj);
	}

	public static void SaveToAlbum(Texture2D texture){
		// Zero-padded with a 24-hour clock, so each second of a day has its own name.
		string fileName = OSPNative.appEnglishName+DateTime.Now.ToString("yyyyMMddHHmmss");
		_pnSaveFile.SaveToAlbum (texture,fileName);
	}


	public static void GetCapture(Camera camera,Action<Texture2D> onGet){
		// The file name that ApplicationTool supplies is dropped; only the texture reaches onGet.
		ApplicationTool.GetCapture (camera, delegate(Texture2D texture,string fileName) {
			onGet(texture);
		});
	}




	public static string GetIdentifier(Action<string> onGet=null){
		_pnDeviceInfo.InitKeychainIdentifier ();
		if (_pnDeviceInfo.keychainIdentifier.IsNOTNullOrEmpty ()) {
			if (onGet != null) {
				onGet (_pnDeviceInfo.keychainIdentifier);
			}
			return _pnDeviceInfo.keychainIdentifier;
		} else {
			// An empty identifier defers the callback to a per-frame check, which returns true
			// while the identifier is still empty.
			Assets.Tools.Script.Caller.FrameCall.Call (() => {
				if(_pnDeviceInfo.keychainIdentifier.IsNOTNullOrEmpty()){
					if (onGet != null) {
						onGet (_pnDeviceInfo.keychainIdentifier);
					}
					return false;
				} else {
					return true;
				}
			});
		}
		// Reached only when the identifier was empty; the caller must then rely on onGet.
		return null;
	}
}
