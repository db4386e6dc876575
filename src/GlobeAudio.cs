/*
 * Exposes the most recently awakened GlobeAudio through a static instance, set after the base
 * Awake runs.
 */
using UnityEngine;

/// <summary>
/// 音乐管理器继承自音乐控制器，在编辑器定出全局音乐组件的播放器和录制器，提供全局唯一的实例
/// </summary>
public class GlobeAudio : AudioControler
{
    public static GlobeAudio Instance;

    public AudioSource Player;
    public AudioSource Recorder;

    public new void Awake()
    {
        base.Awake();
        Instance = this;
    }
}
