/*
 * Each time the panel is enabled, every lesson icon row refreshes from the account.
 */
using UnityEngine;
using System.Collections.Generic;
public class ReviewPannel : MonoBehaviour
{
    public List<UserLesson> LessonIcons;

    void OnEnable()
    {
        foreach(var v in LessonIcons)
        {
            v.CheckUserLesson();
        }
    }
}
