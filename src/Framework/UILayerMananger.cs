using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UI layers addressed by their index in layerDatas, which becomes each layer's LayerId.
/// </summary>
public class UILayerMananger : MonoBehaviour
{
    public List<UILayerData> layerDatas = new List<UILayerData>();

    public void Awake()
    {
        for (int i = 0; i < layerDatas.Count; i++)
        {
            layerDatas[i].LayerId = i;
        }
    }

    public UILayerData GetLayer(int id)
    {
        return layerDatas[id];
    }

    public void ShowLayer(int id)
    {
        GetLayer(id).Show();
    }

    public void HideLayer(int id)
    {
        GetLayer(id).Hide();
    }
}
