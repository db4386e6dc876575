/*
 * Holds a list of decoration entries, each an id, a name and a decoration prefab. ShowDecoration
 * looks up an entry, instantiates its prefab under the parent, activates it and attaches the click
 * callback. DataNames lists the entry names in list order.
 */
using Assets.Script.CommandBuffer;
using System;
using System.Collections.Generic;
using UnityEngine;


public class DecorationManager : MonoBehaviour
{
   

    [Serializable]
    public class DecorationData
    {
        public int id;
        public string Name;
        public Decoration decoration;
    }

    [HideInInspector]
    public List<DecorationData> DecorationDatas = new List<DecorationData>();

    /// <summary>
    /// 显示装饰
    /// </summary>
    /// <param name="id">装饰的id</param>
    /// <returns>装饰</returns>
    public virtual Decoration ShowDecoration(GameObject parent, int id,Action click=null)
    {
        DecorationData DecorationData = GetDecorationData(id);
        if (DecorationData != null)
        {
            GameObject obj = Assets.Tools.Script.Helper.GameObjectUtilities.AddInstantiate(parent, DecorationData.decoration.gameObject);
            obj.SetActive(true);
            Decoration decoration = obj.GetComponent<Decoration>();
            decoration.onClick = click;
            return decoration;
        }

        // Returns null when no entry has the id, so callers must check.
        return null;
    }

    public DecorationData GetDecorationData(int id, string Name=null)
    {
        // A non-null name takes priority and the id is ignored; Find returns the first match or
        // null.
        if (Name != null)
        {
          return  DecorationDatas.Find(e => e.Name == Name);
        }
        return DecorationDatas.Find(e => e.id == id);
    }

    public string[] DataNames()
    {
        string[] temp = new string[DecorationDatas.Count];
        for (int i = 0; i < DecorationDatas.Count; i++)
        {
            temp[i] = DecorationDatas[i].Name;
        }
        return temp;
    }
}
