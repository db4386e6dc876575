/*
 * Records a finished lesson: it moves the lesson line on, files the lesson's abilities into the
 * account lists, saves, and has the lesson line manager recheck the current lesson.
 */
using UnityEngine;
using static Account;
public class ControlLessonLine : FarmActionBase
{

	public LessonLine lessonLine;
	public Lesson CurrentFinish;
	public override void Play (System.Action end)
	{
		base.Play (end);

		// Advances the line past the finished lesson, then files each of its abilities into the
		// matching account list and saves them.
		lessonLine.Next (CurrentFinish);
		foreach (Ability ab in CurrentFinish.Ability) {
			// An ability whose type matches none of these cases falls through the switch and is
			// not stored.
			switch(ab.type){
			case AbilityType.Comprehensive:
				UserAccount.Instance.account.Comprehensive.Add(ab);
				break;
			case AbilityType.Creativity:
				UserAccount.Instance.account.Creativity.Add(ab);
				break;
			case AbilityType.Logical:
				UserAccount.Instance.account.Logical.Add(ab);
				break;
			case AbilityType.Memory:
				UserAccount.Instance.account.Memory.Add(ab);
				break;
			case AbilityType.Reactivity:
				UserAccount.Instance.account.Reactivity.Add(ab);
				break;
			}
		}
		// The single save comes after every ability has been added.
		UserAccount.Instance.Save ();
		SceneManager.Instance.lessonLineManager.CheckCurrentLesson ();
		DebugConsole.Log (ActionName);
		DebugConsole.Log (SceneManager.Instance.UiLayerMananger.layerDatas [3].gameObject.activeSelf);
		End ();
	}
}
