using UnityEngine;

/// <summary>
/// Input on a scene object; camera gestures are off while it is pressed or dragged.
/// </summary>
public class FGUIInput : MonoBehaviour
{
    public virtual void OnPress(bool pressed)
    {
        FingerGestures.Instance.gameObject.SetActive(!pressed);
    }

    public virtual void OnDragStart()
    {
        FingerGestures.Instance.gameObject.SetActive(false);
    }

    public virtual void OnDragEnd()
    {
        FingerGestures.Instance.gameObject.SetActive(true);
    }
}
