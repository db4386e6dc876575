/*
 * Encodes a texture as JPEG, converts it to Base64 and passes it with the file name and both app
 * names to an Android activity method.
 */
using UnityEngine;


using System;



using Assets.OSPlatform.Tool;

public class PNSaveFile : MonoBehaviour {

	public void SaveToAlbum(Texture2D texture2D,string fileName){
		// Adds the extension only when it is absent, so it is not doubled.
		if (!fileName.EndsWith(".jpg")) {
			fileName += ".jpg";
		}
		_SaveToAlbum (texture2D, fileName);
	}

	private void _SaveToAlbum(Texture2D texture2D, string fileName){
		var bytes = texture2D.EncodeToJPG();
		string base64 = Convert.ToBase64String(bytes);
		DebugConsole.Log(base64.Length);
		AndroidActivity.Call("SaveToAlbum",base64,fileName, OSPNative.appChineseName, OSPNative.appEnglishName);
	}
}
