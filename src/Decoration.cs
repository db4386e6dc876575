/*
 * Base class for decorations. Show places a copy of this object under a parent and returns its
 * component, Hide destroys the object at once, and OnClick plays the effect sound and runs the
 * callback.
 */
using System;
using UnityEngine;

/// <summary>
/// 装饰类，所有装饰的基类
/// </summary>
public class Decoration : MonoBehaviour
{
    public PlayEffectSound EffectSound;

    public Action onClick;

    /// <summary>
    /// 显示装饰
    /// </summary>
    /// <param name="parent">装饰的父节点</param>
    /// <returns>装饰</returns>
    public virtual Decoration Show(GameObject parent)
    {
        GameObject obj = Assets.Tools.Script.Helper.GameObjectUtilities.AddInstantiate(parent, gameObject);
        Decoration decoration = obj.GetComponent<Decoration>();

        return decoration;
    }

    /// <summary>
    /// 隐藏装饰，从场景中清除
    /// </summary>
    public virtual void Hide()
    {
        DestroyImmediate(gameObject); // clear decoration
    }

    private void OnClick()
    {
      

        // No sound plays unless a callback is set.
        if (onClick != null)
        {
            if (EffectSound)
            {
                EffectSound.PlayWithoutEnd();
            }
            onClick.Invoke();
        }
    }
}
