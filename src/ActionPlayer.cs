/*
 * Plays an ActionList's FarmActionBase items one after another. ActionPlayer starts an action and
 * passes its own Play as the end callback, so each action's End advances to the next index. When
 * GetAction returns null, onEnd fires. Pause keeps a step that ends during the pause waiting until
 * Continue.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActionList : MonoBehaviour
{
    [HideInInspector]
    public List<FarmActionBase> actions = new List<FarmActionBase>();

    public FarmActionBase GetAction(int index)
    {
        // An index past the end yields null, which Play takes as the end of the list.
        if (index >= actions.Count)
        { return null; }
        return actions[index];
    }
}

public class ActionPlayer : MonoBehaviour {
	
	public ActionList Current;
	public System.Action onEnd;
	
	public int index=0;
	
	public bool playing = false;
    public bool pausing = false;
    bool held = false;
	
	FarmActionBase PlayingAction;

    public void Restart(bool CleanEnd = false)
    {
		if(CleanEnd)
		{
			onEnd=null;
		}
		Reset();
        Play();
    }
	
    public  void Play()
    {
        // While paused, the step is remembered in held instead of starting the next action, and
        // Continue replays it.
        if (pausing)
        { held = true; return; }

		if(Current!=null)
		{
			// Post-increment: index already points at the following action while this one runs.
			PlayingAction=Current.GetAction(index++);
			if(PlayingAction!=null)
			{
				playing =true;
				PlayingAction.Play(Play);
				return ;
			}
		}
		playing=false;
		if(onEnd!=null)
        {
            onEnd();
        }
    }

    public void Pause()
    {
        if (playing)
        { pausing = true; }
    }
    public void Continue()
    {
        pausing = false;
        // Only an action that ended during the pause is followed now; a running one still ends
        // by itself.
        if (held)
        {
            held = false;
            Play();
        }
    }

    public bool SetCurrent(ActionList current,bool immdiately=false)
    {
        // Without immdiately, a running list is not replaced and false is returned.
        if (!immdiately&&playing)
        { return false; }
        if (immdiately)
        {
            Stop();
        }
		Current = current;
        return true;
	}
	
	public void Reset()
	{
		index=0;
	}

    public void Stop()
    {
        if (playing && Current)
        {
            foreach (FarmActionBase a in Current.actions) {
                a.Stop();
                a.onEnd -= Play;
            }
            index = 0;
            playing = false;
        }
    }
}

public class FarmActionBase : MonoBehaviour
{
	public string ActionName;
	
	public System.Action onEnd;
	
	public void PlayWithoutEnd()
    {
        Play(null);
    }
	
	public virtual void Play(System.Action end)
	{
		Debug.Log("[PlayAction]"+ActionName);
		onEnd=end;
	}
	
	public virtual void Stop()
	{
		onEnd =null;
	}
	
	public virtual void End()
	{
		if(onEnd!=null)
		{
			onEnd();	
		}
	}
}
