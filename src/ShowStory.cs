/*
 * Action that opens a story and ends when the story calls back; with CheckOver, an already
 * finished story ends it immediately.
 */
using UnityEngine;

public class ShowStory : FarmActionBase
{
    public Story.StoryData StoryData;
    public bool CheckOver;

    public override void Play(System.Action end)
    {
        base.Play(end);
        if (CheckOver)
        {
            if (UserAccount.Instance.account.StoryOver.Contains(StoryData.StoryName))
            {
                End();
                return;
            }
        }
        Story.Instance.ShowStory(StoryData, End);
    }
}
