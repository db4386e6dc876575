/*
 * Starts a lesson: hides a UI layer, starts the area lesson's interaction if one is set, hands the
 * lesson to its area and triggers it, and Play ends right after.
 */
using UnityEngine;

public class ClickStartLesson : FarmActionBase {
    public Lesson lesson;

    public Lesson AreaLesson;

    public void StartLesson()
    {
        SceneManager.Instance.UiLayerMananger.HideLayer(4);
        if(AreaLesson)
        {
            AreaLesson.StartInterAction();
        }

        lesson.LessonArea.lesson = lesson;
        lesson.LessonArea.ClickDecoration();
    }

    public override void Play(System.Action end)
    {
        base.Play(end);
        this.StartLesson();
        this.End();
    }
}
