/*
 * Action that plays a story's actions on an inner player, then its end actions, and only then
 * ends. With CheckOver, a story already in the account's finished list is skipped; otherwise it is
 * recorded and saved before playing.
 */
using UnityEngine;

public class ShowHelp : FarmActionBase {
    public Story.StoryData StoryData;
	public ActionPlayer playerInside;
    public bool CheckOver;
	
	public override void Play (System.Action end)
	{
		base.Play (end);
        if (CheckOver)
        {
            if (UserAccount.Instance.account.StoryOver.Contains(StoryData.StoryName))
            {
                End();
                return;

            }
            else
            {
                UserAccount.Instance.account.StoryOver.Add(StoryData.StoryName);
                UserAccount.Instance.Save();
            }
        }
		playerInside.SetCurrent(StoryData.acions, true);
		playerInside.onEnd = insideEnd;
		playerInside.Restart();
	}
	
	void insideEnd()
	{
        playerInside.SetCurrent(StoryData.EndAcions, true);
		playerInside.onEnd = End;
		playerInside.Restart();
	}
}
