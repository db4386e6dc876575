using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Marks lesson lines active or inactive, optionally resetting their schedule to 0. It then saves
/// the account and has the lesson manager recheck the current lesson.
/// </summary>
public class OpenSubLine : FarmActionBase
{
	public bool CleanSchdule;
	public List<LessonLine> openline=new List<LessonLine>();
	public List<LessonLine> closeline=new List<LessonLine>();

	public override void Play (System.Action end)
	{
		base.Play (end);
		foreach(LessonLine line in openline){
			if(CleanSchdule){
				line.data.schedule=0;
			}
			line.data.Active=true;
		}
		// Closing runs after opening, so a line in both lists ends inactive.
		foreach(LessonLine line in closeline){
			if(CleanSchdule){
				line.data.schedule=0;
			}
			line.data.Active=false;
		}
		UserAccount.Instance.Save ();
		SceneManager.Instance.lessonLineManager.CheckCurrentLesson ();
		End ();
	}
}
