/*
 * Story viewer. ShowStory stores the data and end callback, shows the UI layer and displays the
 * page at state.StateNum. Each page sets its texture and, where present, its word and clip. It
 * then plays the story's action list with Next as the end callback, so pages advance when the
 * actions run out. Leaving the last page plays the end actions, hides the layer, records the story
 * as finished and calls the stored callback.
 */
using UnityEngine;
using System.Collections.Generic;

public class Story: InterActionBase
{
    [System.Serializable]
    public class StoryData
    {
        /// <summary>
        /// Defaults to a fresh GUID, and finished-story records are matched by this name.
        /// </summary>
        public string StoryName = System.Guid.NewGuid().ToString();
        [SerializeField]
        public List<Texture> Textures = new List<Texture>();
        [SerializeField]
        public List<string> Words = new List<string>();
        public List<AudioClip> Clips = new List<AudioClip>();
        public ActionList acions = new ActionList();
        public ActionList EndAcions = new ActionList();

    }
    public PlayEffectSound EffectSound;
    public static Story Instance;
    System.Action onEnd;
    public StoryData Current;
    public UITexture uiTexture;
    public UILabel uiLabel;
    public UILayerData uilayer;
    public void Awake()
    {
        Instance = this;
    }

    public void ShowStory(StoryData data,System.Action End=null)
    {
        Current = data;
        onEnd = End;
        Init(data);
    }
    public override void Init(params object[] param)
    {
        base.Init(param);
        SceneManager.Instance.UiLayerMananger.ShowLayer(uilayer.LayerId);
        ShowCurrent();
    }
    public void Befor()
    {
        if (Current != null)
        {
            // On the first page nothing is redrawn.
            if (state.StateNum == 0) { return; }
            state.StateNum = Mathf.Max(0, state.StateNum - 1);
            ShowCurrent();
        }
    }
    public void Next()
    {
        if (Current != null)
        {
            // From the last page, Next ends the story instead of moving on; with 3 textures, page
            // 2 ends it.
            if (state.StateNum == Current.Textures.Count-1)
            {
                End();
                return;
            }
            state.StateNum = Mathf.Min(Current.Textures.Count - 1, state.StateNum + 1);
            ShowCurrent();
        }
    }
    public override void End()
    {
        base.End();
        Player.SetCurrent(Current.EndAcions, true);
        Player.Restart(true);
        SceneManager.Instance.UiLayerMananger.HideLayer(uilayer.LayerId);
        if (!UserAccount.Instance.account.StoryOver.Contains(Current.StoryName))
        {
            UserAccount.Instance.account.StoryOver.Add(Current.StoryName);
            UserAccount.Instance.Save();
        }
        if (onEnd != null)
        {
            onEnd();
        }
    }

    public void ShowCurrent()
    {
        if (Current != null)
        {
            // Stops the previous page's list so it does not keep running into Next.
            Player.Stop();
            this.uiTexture.mainTexture = Current.Textures[state.StateNum];
            // Words and clips may be shorter than Textures; a missing entry leaves the previous
            // label text or clip in place.
            if (Current.Words.Count > state.StateNum)
            {
                uiLabel.text = Current.Words[state.StateNum];
            }
            if (Current.Clips.Count > state.StateNum)
            {
                EffectSound.clip = Current.Clips[state.StateNum];
            }
            Player.SetCurrent(Current.acions, true);
            Player.onEnd = Next;
            Player.Restart();
        }
    }

    public override void update()
    {
    }
}
