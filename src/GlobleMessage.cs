using System;
using UnityEngine;

/// <summary>
/// 全局消息类，包含所有消息类的操作与注冊，初始化之後，激活需等待一段时间，强制制作一个黑色界面，直到信息全部加载完毕，然后将其他层级取消，再实现不断的场景切换过程
/// </summary>
public class GlobleMessage : UILayerMananger
{
	public static GlobleMessage Instance;

    /// <summary>
    /// Layer 0 must be a UIMessage, 1 a UIError, 2 a UINotice; a wrong type gives null and the Show
    /// calls throw.
    /// </summary>
    public UIMessage message { get { return this.GetLayer(0) as UIMessage; } }
    public UIError error { get { return this.GetLayer(1) as UIError; } }
    public UINotice notice { get { return this.GetLayer(2) as UINotice; } }

	public new void Awake()
	{
		base.Awake();
		// The last instance to wake is the one used through Instance.
		Instance = this; 
	}

    /// <summary>
    /// 显示一个特定显示内容的UI对话框
    /// </summary>
    /// <param name="text"> 对话框显示信息</param>
    /// <param name="confirm">确认点击回调</param>
    /// <param name="cancel">取消点击回调</param>
    public void ShowMessage(string text,Action confirm = null,Action cancel = null) { message.Show(text,confirm,cancel);}

    /// <summary>
    /// 显示报错信息
    /// </summary>
    /// <param name="text">报错信息</param>
    /// <param name=" confirm">确认点击回调</param>
    public void ShowError(string text, Action confirm = null) { error.Show(text,confirm); }

    /// <summary>
    /// 显示通知信息
    /// </summary>
    /// <param name="text">通知信息</param>
    /// <param name="AutoHide">自动隐藏时间</param>
    public   void ShowNotice(string text,float AutoHide=0) {  notice.AutoHide = AutoHide; notice.Show(text,null,null); }
}
