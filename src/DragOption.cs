/*
 * An option the player drags, which counts as selected when dropped near a target widget. While it
 * is dragged it follows the UI camera's world point under the mouse. Each frame the target widget
 * copies the option's local position. On drag end, if that position lies within range of the
 * target's recorded start, the option snaps there and is marked selected.
 */
using UnityEngine;

public class DragOption : Option
{
    public UIWidget TargetUiWidget;
    public Camera uiCamera;
    private Vector3 TargetstartPos;
    public float range = 300f;
    public Vector3 StartLocalPostion = Vector3.zero;
    public override void OnPress(bool pressed)
    {
        // Deactivates the FingerGestures object for the whole press and reactivates it on release;
        // the base press handling is not called.
        FingerGestures.Instance.gameObject.SetActive(!pressed);
    }
    void OnClick()
    {
        // Clicking only plays the select actions and sets no end callback, so a click never marks
        // this option selected.
        if (Player.SetCurrent(SelectActions))
            Player.Restart();
    }

    void OnDrag(Vector2 delta)
    {
        Vector3 mousePosition = uiCamera.ScreenToWorldPoint(Input.mousePosition);
        transform.position = mousePosition;
    }


    public void Awake()
    {
        TargetstartPos = TargetUiWidget.transform.localPosition;
    }
    public void Update()
    {
        TargetUiWidget.transform.localPosition = transform.localPosition;
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();
        if (Vector3.Distance(TargetUiWidget.transform.localPosition, TargetstartPos) < range)
        {
            transform.localPosition = TargetstartPos;
            Selected = true;
        }
    }
    public override void Reset()
    {
        base.Reset();
        // A zero saved position means none was recorded, so the option moves by a random offset of
        // up to about 500 units sideways and 300 vertically from wherever it is, and repeated
        // resets drift.
        if (StartLocalPostion == Vector3.zero)
            transform.localPosition += new Vector3(Random.Range(-500, 500), Random.Range(-300, 300), 0);
        else
            transform.localPosition = StartLocalPostion;
    }
    /// <summary>
    /// Records the current position as the one Reset restores.
    /// </summary>
    [ContextMenu("SetStartLocalPos")]
    public void SetStartLocalPos()
    {
        StartLocalPostion = transform.localPosition;
    }
}
