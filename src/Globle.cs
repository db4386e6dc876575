/*
 * Persists across scene loads and caps the frame rate at 30. It can wipe the asset cache and all
 * player prefs at startup, and adds the same wipe as a debug console button.
 */
using UnityEngine;

/// <summary>
/// 全局对象，全局容器，用于在挂载至最上层的GameObject，再其他GameObject均作为这些对象的子对象，成为他们的管理者，在加载场景的时候不会被摧毁
/// </summary>
public class Globle : MonoBehaviour {

    public static Globle instance;          
    public bool clearCache;
	public ChangeScene changeScene;
   
	/// <summary>
	/// 初始化全局变量，初始化帧数为30，以此来减少设备的卡顿
	/// </summary>
	void Awake () {
		if (clearCache)
		{
			Caching.CleanCache();
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
		Application.targetFrameRate = 30;
		 instance = this;
		DontDestroyOnLoad(this);
	}

    void Start()
    {
        DebugConsole.AddButton("ClearCache", () =>
        {
            Caching.CleanCache();
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save(); 
        });
    }
}
