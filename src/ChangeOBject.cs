using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the changeable model's animator and a list of per-button entries, each with an icon, a
/// texture and an animation state.
/// </summary>
public class ChangeOBject : MonoBehaviour
{
    [Serializable]
    public class ChangeData
    {
        public Texture ShowUI;
        public Texture Textrue;
        public string ChangeAnimStateName;
    }

    public Animator animator;
    public List<ChangeData> datas = new List<ChangeData>();

    /// <summary>
    /// Clamps the index to the list: with 3 entries, index 5 returns entry 2, and an empty list
    /// returns null.
    /// </summary>
    public ChangeData TryGetData(int index)
    {
        if (datas.Count == 0)
        {
            return null;
        }
        if (datas.Count > index)
        {
            return datas[index];
        }
        return datas[datas.Count - 1];
    }
}
