/*
 * Runs a three-blow bubble game. Init takes a BubbleObject and two GameObjects from the parameter
 * array and hooks the bubble's press and release callbacks to Bubble and StartWind. While the
 * bubble is held, Bubble moves the state from 0 to 1 once, plays the OnBubble list, starts the
 * character's skill pose and schedules the particles. A release in state 1 cancels any pending
 * particle start, stops the particles, counts a blow and awards stars, and the third blow plays
 * OnEnd. Reset clears the count and swaps the two GameObjects back.
 */
using Assets.Tools.Script.Caller;
using UnityEngine;

public class BubbleInterAction : InterActionBase
{
    /// <summary>
    /// Assigned in Awake; BubbleTrack returns this field as its interaction.
    /// </summary>
    public static BubbleInterAction Instance;

    private GameObject wobj;
    private GameObject sobj;
    private BubbleObject BubbleObj;

    public ActionList OnEnd;
    public ActionList OnBubble;
    /// <summary>
    /// Handle for the pending particle start, kept so that a release or Reset can stop it before it
    /// fires.
    /// </summary>
    private DelayCall delay;

    public int PlayCount;



    private Vector3 BubbleNewPos = Vector3.zero;

    private float size = -3;


    public void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }
    
    public override void Init(params object[] param)
    {
        base.Init(param);

        // Read in the order BubbleTrack.SetParam fills the array: the bubble, then the world
        // object, then the show object.
        BubbleObj = param[0] as BubbleObject;
        wobj = param[1] as GameObject;
        sobj = param[2] as GameObject;

        // OnPressed fires every frame while the bubble is held (see BubbleObject.Update), so
        // Bubble has to ignore repeat calls itself.
        BubbleObj.OnPressed = Bubble;
        BubbleObj.OnReleased = StartWind;

        wobj.SetActive(true);
        sobj.SetActive(false);
    }

    public override void Reset()
    {
        PlayCount = 0;
        // A blow still held is ended too: its particles are cancelled and the pose dropped.
        if (delay)
        {
            delay.Stop();
        }
        BubbleObj.character.skill.Skill(false);
        base.Reset();
        wobj.SetActive(false);
        sobj.SetActive(true);
    }

    public override void update()
    {
        if (state.StateNum == 2)
        {
        }
    }

    void Bubble()
    {
        
        // The state-0 check makes the per-frame press callback act only once per hold.
        if (state.StateNum == 0)
        {
            state.StateNum = 1;
            
            if (Player && OnBubble)
            {
                Player.SetCurrent(OnBubble, true);
                Player.Restart(false);
            }

            // The particles start only after a delay of 4, so a press released before then never
            // shows a bubble.
            delay = DelayCall.Call(() => {  BubbleObj.Bubble.Play(); }, 4);

            BubbleObj.character.skill.Skill(true);
        }
    }

    void BubbleBreak()
    {
        size = -3;
        state.StateNum = 0;
        BubbleObj.character.skill.Skill(false);
        BubbleNewPos = Vector3.zero;
        BubbleObj.Bubble.transform.localPosition = Vector3.zero;
        BubbleObj.Bubble.transform.localScale = Vector3.zero;
    }

    void StartWind()
    {
        if (state.StateNum == 1)
        {
            if (delay)
            {
                delay.Stop();
            }

            BubbleObj.character.skill.Skill(false);
            BubbleObj.Bubble.Stop();
            state.StateNum = 0;

            // Each completed blow counts once, and Stars.Star receives the running total: 1, then
            // 2, then 3.
            PlayCount++;
            Stars.Star(PlayCount);

            // The test is >=, so any blow after the third and before Reset plays OnEnd again.
            if (PlayCount >= 3)
            {
                if (Player && OnEnd)
                {
                    Player.SetCurrent(OnEnd,true);
                    Player.Restart(false);
                }
            }
        }
    }
}
