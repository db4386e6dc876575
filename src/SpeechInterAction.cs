/*
 * Holding the SpeekObject records from MicroPhoneInput while the character listens, and releasing
 * plays the recording back while the character speaks. update fills two progress bars at a tenth
 * per second. It switches to playback by itself after 10 seconds of recording, and it ends the
 * speaking pose once playback progress reaches the recorded progress. Init mutes the background
 * music and ResetState unmutes it. Reset swaps the world and show objects back and stops the
 * microphone.
 */
using UnityEngine;

public class SpeechInterAction : InterActionBase
{
    public static SpeechInterAction Instance;
    public UISprite UIPlayProcess; 
    public UISprite UIRecordProcess;
    

    
    /// <summary>
    /// Progress from 0 to 1, at one unit per 10 seconds, matching MicroPhoneInput's clip length.
    /// </summary>
    private float Playprocess;
    private float Recordprocess;

    public MicroPhoneInput MicroPhone;
    private GameObject wobj;
    private GameObject sobj;
    private SpeekObject SpeekObj;
    
    public void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public override void Init(params object[] param)
    {
        base.Init(param);

        SpeekObj = param[0] as SpeekObject;
        wobj = param[1] as GameObject;
        sobj = param[2] as GameObject;

        SpeekObj.OnPressed = TryStartRecord;
        SpeekObj.OnReleased = TryStartPlay;

        GlobeAudio.Instance.MuteBGM(true);

        wobj.SetActive(true);
        sobj.SetActive(false);
    }

    void TryStartRecord()
    {
        // The press callback fires every frame, so only the first frame of a hold starts a
        // recording.
        if (MicroPhone.Recording)
        {
            return;
        }
        Recordprocess = 0;
        MicroPhone.StartRecord();
        SpeekObj.character.speek.Listen(true);
       
    }

    void TryStartPlay()
    {
        SpeekObj.character.speek.Listen(false);
        Playprocess = 0;
        // Play also stops the recording, which moves update from the recording branch to the
        // playing branch.
        MicroPhone.Play();
        SpeekObj.character.speek.Speek(true);
    }


    public override void Reset()
    {
        base.Reset();
        wobj.SetActive(false);
        sobj.SetActive(true);
        MicroPhone.StopRecord();
    }

    public override void ResetState()
    {
        GlobeAudio.Instance.MuteBGM(false);
    }

    public override void update()
    {
        UIRecordProcess.fillAmount = Recordprocess;

        UIPlayProcess.fillAmount = Playprocess;

        if (MicroPhone.Recording == true)
        {
            // After 10 seconds Recordprocess exceeds 1 and playback starts, just as on a release.
            Recordprocess += Time.deltaTime / 10f;
            if (Recordprocess > 1)
            {
                TryStartPlay();
            }
        }
        else if (MicroPhone.Playing)
        {
            
            Playprocess += Time.deltaTime / 10f;
            // Playback counts up at the same rate, so the speaking pose lasts as long as the
            // recording did: 4 seconds recorded gives Recordprocess 0.4, and the pose ends about 4
            // seconds into playback.
            if (Playprocess >= Recordprocess)
            {
                Playprocess = 0;
                Recordprocess = 0;
                SpeekObj.character.speek.Speek(false);
            }
        }
        else
        {
            Recordprocess = 0;
            Playprocess = 0;
        }

    }

    
}
