/*
 * Resets the stored account's lesson lines, schedule, finished stories and all five ability
 * scores, then saves. Clear asks for confirmation first, then plays a sound and shows a second
 * message. Dismissing that message switches scene through the agent.
 */
using UnityEngine;

public class ClearUserData : MonoBehaviour
{
    public ChangeSceneAgent angent;
    public PlayEffectSound sound;
    public static void ClearData()
    {
        UserAccount.Instance.account.UserLessonLines.Clear();
        UserAccount.Instance.account.LessonSchedule.Clear();
        UserAccount.Instance.account.Logical.value = 0;
        UserAccount.Instance.account.Creativity.value = 0;
        UserAccount.Instance.account.Memory.value = 0;
        UserAccount.Instance.account.Comprehensive.value = 0;
        UserAccount.Instance.account.Reactivity.value = 0;
        UserAccount.Instance.account.StoryOver.Clear();
        // Saving right away writes the reset to storage.
        UserAccount.Instance.Save();

    }
    public void Clear()
    {
        // Every later step runs only inside the confirmation callback, so declining leaves the
        // data untouched.
        GlobleMessage.Instance.ShowMessage("是否重置所有课程", () =>
        {
            ClearData();
            if (sound)
            {
                sound.PlayWithoutEnd();
            }
            GlobleMessage.Instance.ShowError("重置成功", () =>
            {
                if (angent)
                    angent.ChangeToSceneAsyncUI();
            });
        });
    }
}
