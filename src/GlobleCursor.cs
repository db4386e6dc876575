/*
 * Treats each child of the cursor root as one cursor effect, picked by child index.
 * UseCursorEffect deactivates all children and then activates the chosen one, so only one stays
 * active.
 */
using UnityEngine;

/// <summary>
/// 全局光标效果类，子对象为光标，提供使用光标的方法
/// </summary>
public class GlobleCursor : MonoBehaviour {
    /// <summary>
    /// 全局实例，无需挂载
    /// </summary>
    public static GlobleCursor Instance;

    /// <summary>
    /// 光标根节点，子对象均为可使用的光标
    /// </summary>
    public GameObject CursorEffectRoot;

    /// <summary>
    /// 光标在CursorEffectRoot下的子对象序号
    /// </summary>
    public static class CursorEffect
    {
        public const int MoveParticle = 0;
    }

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 停止所有光标
    /// </summary>
    public void StopEffect()
    {
        // Deactivating a child does not change childCount, so every child is visited.
        for (int i = 0; i < CursorEffectRoot.transform.childCount;i++ )
        {
            CursorEffectRoot.transform.GetChild(i).gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// 启用点击时候的光标
    /// </summary>
    /// <param name="index"></param>
    public void UseCursorEffect(int index)
    {
        // Stopping first leaves the chosen cursor as the only active child; for example, index 0
        // turns on MoveParticle alone.
        StopEffect();
        Transform cursor = CursorEffectRoot.transform.GetChild(index);
        if (cursor)
        {
            cursor.gameObject.SetActive(true);
        }
    }
}
