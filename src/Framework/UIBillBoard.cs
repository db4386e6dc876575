using UnityEngine;

/// <summary>
/// A UI marker kept over its bound transform on screen; Mark shows when the area is finished.
/// </summary>
public class UIBillBoard : Decoration
{
    public Transform bindTransform;
    public GameObject Mark;
    public Camera uiCamera;

    public void LateUpdate()
    {
        if (bindTransform == null) { return; }
        if (uiCamera == null)
        {
            uiCamera = SceneManager.Instance.cameraPathManager.UiCamera.GetComponent<Camera>();
        }
        Vector3 screen = Camera.main.WorldToScreenPoint(bindTransform.position);
        Vector3 pos = uiCamera.ScreenToWorldPoint(screen);
        pos.z = transform.position.z;
        transform.position = pos;
    }
}
