using UnityEngine;

/// <summary>
/// Shows a hint (picture, word, sound) and plays the found actions each time the image target named
/// CheckName comes into view. While the app is not activated the activation actions play instead.
/// </summary>
public class ARFindInterAction : InterActionBase
{
    public GameObject Hint;
    public UITexture HintTexture;
    public UILabel HintLabel;

    string CheckName;
    ActionList foundActions;
    ActionList finishActions;
    bool found;

    /// <summary>
    /// Slots as ARFindLesson.SetParam fills them: CheckName, foundActions, StartActions, hintWord,
    /// finishActions, hintTextureFull, HintWordLength, CheckActivationActions, Clip.
    /// </summary>
    public override void Init(params object[] param)
    {
        base.Init(param);
        found = false;
        CheckName = null;
        ActionList checkActivation = param[7] as ActionList;
        // Not activated: the activation actions play instead of the lesson, then it ends.
        if (checkActivation != null)
        {
            Player.SetCurrent(checkActivation, true);
            Player.onEnd = base.End;
            Player.Restart(false);
            return;
        }
        CheckName = param[0] as string;
        foundActions = param[1] as ActionList;
        finishActions = param[4] as ActionList;
        string hintWord = param[3] as string;
        int length = (int)param[6];
        // The hint shows the first HintWordLength letters; 0 shows the whole word.
        HintLabel.text = length > 0 && length < hintWord.Length ? hintWord.Substring(0, length) : hintWord;
        HintTexture.mainTexture = param[5] as Texture;
        Hint.SetActive(true);
        if (param[8] != null)
        {
            GlobeAudio.Instance.PlayEffectSound(param[8] as AudioClip);
        }
        Player.SetCurrent(param[2] as ActionList, true);
        Player.Restart(true);
    }

    public override void ResetState()
    {
        base.ResetState();
        CheckName = null;
        Hint.SetActive(false);
    }

    public override void update()
    {
        bool now = CheckName != null && InterActionTrack.CurrentTrack != null && InterActionTrack.CurrentTrack.name == CheckName;
        if (now && !found)
        {
            Player.SetCurrent(foundActions, true);
            Player.Restart(true);
        }
        found = now;
    }

    /// <summary>
    /// Plays the finish actions, then ends.
    /// </summary>
    public override void End()
    {
        ResetState();
        Player.SetCurrent(finishActions, true);
        Player.onEnd = base.End;
        Player.Restart(false);
    }

    public void EndImmediatly()
    {
        ResetState();
        base.End();
    }
}
