/*
 * Shows decorations under its own UIParent, ignoring the parent passed in.
 */
using Assets.Script.CommandBuffer;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 只在当前类类型装饰的处理
/// </summary>
public class UIDecorationManager : DecorationManager
{
    public GameObject UIParent;
    /// <summary>
    /// 显示装饰
    /// </summary>
    /// <param name="id">装饰的id</param>
    /// <returns>装饰</returns>
    public override Decoration ShowDecoration(GameObject parent, int id, Action click = null)
    {
        return base.ShowDecoration(UIParent, id, click);
    }


    [ContextMenu("Sort")]
    public void SortChild()
    {
        // Detaches each active decoration found in the children, then reparents each listed prefab
        // under this object in list order. Each reparent appends a last child, so child order
        // follows DecorationDatas.
        List<Decoration> decorations = new List<Decoration>(GetComponentsInChildren<Decoration>());
        foreach (var v in decorations)
        {
            v.transform.parent = null;
        }

        foreach (var v in DecorationDatas)
        {
            v.decoration.transform.parent = transform;
        }
    }
}
