/*
 * Shows a lesson line's progress from the user account: lessons before the schedule are white,
 * with their Gous marker shown and their button enabled; the lesson at the schedule is white and
 * enabled without the marker; later ones are grey and disabled.
 */
using UnityEngine;
using System.Collections.Generic;
public class UserLesson : MonoBehaviour {
    public LessonLine Line;

    public List<UISprite> Icons = new List<UISprite>();
    public List<UISprite> Gous = new List<UISprite>();
    public List<UIButton> Buttons = new List<UIButton>();

    public void CheckUserLesson()
    {
        var account = UserAccount.Instance.account;

        var userline = account.UserLessonLines.Find(e => e.LineName == Line.LineName);

        // If the account has no entry for this line, the icons are left unchanged.
        if (userline != null)
        {
            if (userline.Active)
            {
                // The three lists need at least as many entries as the line has lessons; e.g.
                // schedule 2 of 4 marks lessons 0 and 1 done, 2 current and 3 locked.
                for (int i = 0; i < Line.lessons.Count; i++)
                {
                    if (i < userline.schedule)
                    {
                        Icons[i].color = Color.white;
                        Gous[i].gameObject.SetActive(true);
                        Buttons[i].enabled = true;
                    }
                    else if (i == userline.schedule)
                    {
                        Icons[i].color = Color.white;
                        Gous[i].gameObject.SetActive(false);
                        Buttons[i].enabled = true;
                    }
                    else
                    {
                        Icons[i].color = Color.gray;
                        Gous[i].gameObject.SetActive(false);
                        Buttons[i].enabled = false;
                    }
                }
            }
            else
            {
                for (int i = 0; i < Line.lessons.Count; i++)
                {
                    Icons[i].color = Color.gray;
                    Gous[i].gameObject.SetActive(false);
                    Buttons[i].enabled = false;
                }
            }
        }
    }

}
