/*
 * A UI layer with an id, shown and hidden by activating its object.
 */
using UnityEngine;

public class UILayerData : MonoBehaviour
{
    public int LayerId;

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
