/*
 * Scene areas for a farm view. FarmChange switches an ActionPlayer to its own action list and
 * restarts it. FarmArea shows a clickable billboard decoration; a click flies the camera along a
 * path and, when the flight ends, starts the area's lesson. While the area is pressed or dragged,
 * FarmArea turns the FingerGestures object off and turns it back on afterwards. ForestArea and
 * ForestEnterArea show their decoration only while the camera path is, or is not, at its end.
 */
using UnityEngine;

public class FarmChange : MonoBehaviour
{
    /// <summary>
    /// 变换动作
    /// </summary>
    public ActionList Changes;


    public void Change(ActionPlayer player)
    {
        if (player.SetCurrent(Changes, false))
        {

            player.Restart(true);
        }

    }

}

public class FarmArea : Area
{
    public CameraPathAnimator cameraPathAnimator;

    public int DecorationId;
    public bool Finish;

    public Lesson lesson;

    protected UIBillBoard decoration;
    public void Start()
    {
    }

    [ContextMenu("ShowDecoration")]
    public bool ShowDecoration()
    {
        // The billboard is created on the first call only, which returns true; while decoration is
        // set, calls return false.
        if (decoration == null)
        {
            DebugConsole.Log("ShowDecoration" + this.gameObject.name);
            decoration = SceneManager.Instance.decorationManager.ShowDecoration(gameObject, DecorationId, ClickDecoration) as UIBillBoard;
            decoration.bindTransform = transform;
            decoration.onClick = ClickDecoration;
            // The mark shows whether the area is finished.
            decoration.Mark.SetActive(Finish);
            return true;
        }
        else
        {
            return false;
        }
    }
    [ContextMenu("HideDecoration")]
    public void HideDecoration()
    {
        if (decoration)
        {
            decoration.Hide();
            DebugConsole.Log("HideDecoration" + this.gameObject.name);
        }
    }

    public virtual void OnPress(bool pressed)
    {
        // Gestures are off while pressed and come back on release.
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


    public void ClickDecoration()
    {

        if (cameraPathAnimator)
        {
            SceneManager.Instance.cameraPathManager.PlayAnim(cameraPathAnimator);
            // Removed before it is added and again in the finish handler, so every flight starts
            // the lesson once, however often the decoration is clicked.
            cameraPathAnimator.AnimationFinishedEvent -= camerAnimFinish;
            cameraPathAnimator.AnimationFinishedEvent += camerAnimFinish;
        }
    }

    protected virtual void camerAnimFinish()
    {
        if (lesson)
        {
            lesson.StartInterAction();
        }
        cameraPathAnimator.AnimationFinishedEvent -= camerAnimFinish;
    }
}

public class ForestArea : FarmArea
{

    public void Update()
    {
        if (decoration)
        {

            // Shown only when the path's percentage is exactly 1.
            decoration.gameObject.SetActive(cameraPathAnimator.percentage == 1);
        }
    }

}
public class ForestEnterArea : FarmArea
{
    public void Update()
    {
        if (decoration)
        {
            // Hidden exactly when the path's percentage is 1.
            decoration.gameObject.SetActive(cameraPathAnimator.percentage != 1);
        }
    }


}
