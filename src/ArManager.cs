/*
 * Lessons and lesson lines. Each Lesson hands its packed parameters to its interaction. Each
 * LessonLine tracks per-user progress in a record kept in the saved account, matched by line name.
 * LessonLine.Next advances the stored schedule when a lesson finishes. CheckCurrentLesson puts the
 * current lesson's decoration on its area and marks earlier lessons' areas finished.
 * LessonLineManager re-runs that check when the scene creator finishes and when a lesson stops;
 * once every line is finished, each line instead shows one random lesson.
 */
using UnityEngine;
using System.Collections.Generic;

public class Lesson : InterActionStarter {


    public InterActionBase interActionImp;
    [HideInInspector]
    public int DecorationId;

    public FarmArea LessonArea;
    public List<Account.Ability> Ability;

    public ActionList CheckActivationActions;

    /// <summary>
    /// Base lessons pass null; subclasses return the ordered array their interaction's Init reads.
    /// </summary>
    public virtual object[] SetParam()
    {
        return null;
    }
    public void Start()
    {
        ReSetParam();
    }

    public void ReSetParam()
    {
        // Called from Start and again after a positive activation check, so the interaction is
        // rebuilt from the current field values.
        SetInterAction(interActionImp, SetParam());
    }

    public override void StartInterAction()
    {
        // While activation actions are set, a positive check clears them and re-sends the
        // parameters; base.StartInterAction below runs whatever result the callback gets.
        if (CheckActivationActions != null)
        {
            Assets.Script.Activation.Activation.CheckActive((b) => {
                DebugConsole.Log("[CheckActive]", b);
                if (b)
                {
                    // Cleared before SetParam, so subclasses that pack CheckActivationActions,
                    // such as ARFindLesson, now pass null in that slot.
                    CheckActivationActions = null;
                    SetInterAction(interActionImp, SetParam());
                }
            });
        }
        base.StartInterAction();
    }

    public override void StopInterAction()
    {
        // Refreshes every lesson line's areas before the interaction itself stops.
        SceneManager.Instance.lessonLineManager.CheckCurrentLesson();
        base.StopInterAction();
    }
}

[ExecuteInEditMode]
public class LessonLine : MonoBehaviour
{
    [System.Serializable]
    public class UserLessonLine{
        public string LineName;
        public int schedule;
        public bool Active;
        public System.DateTime FinishDate; 
    }

    public string LineName;

    public UserLessonLine data;

    public bool AlwaysFinish;
    public bool initActive;

    public List<Lesson> lessons = new List<Lesson>();

    public bool Finished
    {

        // Finished once schedule reaches lessons.Count, for example 3 lessons and schedule 3;
        // AlwaysFinish forces it.
        get { return AlwaysFinish || !(data.schedule < lessons.Count); }
    }

    public void Awake() {
        DebugConsole.Log("LessonLineAwake" + LineName);
        // The component also runs in the editor through ExecuteInEditMode, so the account is read
        // only in play mode.
        if (Application.isPlaying)
        {
            if (LineName.IsNullOrEmpty()) { LineName = gameObject.name; }
            var list = UserAccount.Instance.account.UserLessonLines;
            data = list.Find((e) => { return e.LineName == LineName; });
            // With no saved record for this line name, one is created at lesson 0 with initActive
            // and the account is saved at once.
            if (data == null)
            {
                data = new UserLessonLine
                {
                    LineName = LineName,
                    Active = initActive,
                    schedule = 0
                };
                list.Add(data);
                UserAccount.Instance.Save();
            }
        }

    }
    public void Next(Lesson finishLesson)
    {
        if (!data.Active) { return; }
        int index = lessons.IndexOf(finishLesson);
        // Max keeps progress from going backwards: with schedule 3, finishing lesson index 1 gives
        // max(2, 3) = 3. A lesson not in the list gives IndexOf -1, so index + 1 = 0 and the
        // schedule is unchanged.
        data.schedule=Mathf.Max(index + 1, data.schedule);
        if (data.schedule >= lessons.Count)
        {
            data.FinishDate = System.DateTime.Now;
        }
        UserAccount.Instance.Save();
    }
    public List<Lesson> GetCurrentLesson()
    {
        if (data.schedule >= lessons.Count)
        {
            return null;
        }
        else
        {
            // Returns lessons 0 through schedule inclusive: schedule 2 returns three lessons, and
            // the last one is the lesson to play now.
            return lessons.GetRange(0, data.schedule + 1);
        }
    }
	
	public void ShowRandomLesson()
	{
		// Integer Random.Range excludes the upper bound, so ran is always a valid index; every
		// area is cleared and only the chosen one is shown.
		int ran = Random.Range(0,lessons.Count);
		for(int i=0;i<lessons.Count;i++)
		{
			Lesson currentLesson=lessons[i];
			currentLesson.LessonArea.lesson=null;
			currentLesson.LessonArea.DecorationId = 0;
			currentLesson.LessonArea.HideDecoration();
			if(ran==i)
			{
                // Finish is set only on the chosen area; the other areas keep their previous
                // Finish value.
                if (data.schedule >= lessons.Count)
                {
                    currentLesson.LessonArea.Finish = true;
                }
				currentLesson.LessonArea.lesson = currentLesson;
				currentLesson.LessonArea.DecorationId = currentLesson.DecorationId;
				currentLesson.LessonArea.ShowDecoration();
			}
		}
	}
	
    public void CheckCurrentLesson()
    {
        // Inactive lines leave their areas untouched.
        if (!data.Active) { return; }
		foreach(Lesson currentLesson in lessons)
		{
			currentLesson.LessonArea.lesson = null;
			currentLesson.LessonArea.DecorationId = 0;
			currentLesson.LessonArea.HideDecoration();
            // All areas are reset first, so areas of lessons beyond the schedule stay hidden and
            // empty.
            currentLesson.LessonArea.Finish = false;
		}
		var list = GetCurrentLesson();
		if(list==null)return ;
		if(list.Count>0)
		{
			// The current lesson is shown unfinished, and it always gets its lesson reference
			// after the loop.
			list[list.Count-1].LessonArea.DecorationId = list[list.Count-1].DecorationId;
            list[list.Count - 1].LessonArea.Finish = false;
            list[list.Count-1].LessonArea.ShowDecoration();
			for(int i=list.Count-2;i>=0;i--)
			{
				Lesson currentLesson=list[i];
				currentLesson.LessonArea.DecorationId = currentLesson.DecorationId;
                currentLesson.LessonArea.Finish = true;
                // Earlier lessons get their lesson reference only when ShowDecoration returns
                // true.
                if(currentLesson.LessonArea.ShowDecoration()){
					currentLesson.LessonArea.lesson = currentLesson;
				}
			}
			
			list[list.Count-1].LessonArea.lesson = list[list.Count-1];
		}
	}
}

public class LessonLineManager : MonoBehaviour
{
    public SceneCreater Creater;
    public ChangeSceneAgent Agent;
    public List<LessonLine> LessonLines = new List<LessonLine>();
    // Use this for initialization
    public void Start()
    {
        // Every completion of the scene creator re-checks all lines.
        Creater.OnFinish += CheckCurrentLesson;
        Assets.Script.Activation.Activation.onPirate.Clear();
        // Existing handlers are cleared first, so only this one reacts: it shows an error, and its
        // callback clears user data and changes scene.
        Assets.Script.Activation.Activation.onPirate.AddEventListener(()=>{
            GlobleMessage.Instance.ShowError("激活信息错误",()=>{
                ClearUserData.ClearData();
                Agent.ChangeToSceneAsyncUI();
            });
        });
    }

    public void CheckCurrentLesson()
    {
        // The piracy check runs only when the account has an active lesson line named MainLine2.
        if (UserAccount.Instance.account.userLessonLines.Exists((e)=>{return e.LineName=="MainLine2"&&e.Active==true;}))
        {
            Assets.Script.Activation.Activation.CheckPirate();
        }

        // If any line is unfinished, every line, finished or not, shows its progress; only when
        // all are finished does each show a random lesson.
        if (LessonLines.Exists((e)=>{return !e.Finished;}))
        {
            for (int i = 0; i < LessonLines.Count; i++)
            {
                LessonLine currentLine = LessonLines[i];
                currentLine.CheckCurrentLesson();
            }
        }
        else
        {
            for (int i = 0; i < LessonLines.Count; i++)
            {
                LessonLine currentLine = LessonLines[i];
                currentLine.ShowRandomLesson();
            }
        }
    }

}
