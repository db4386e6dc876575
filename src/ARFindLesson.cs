/*
 * Lesson whose check name, action lists, hint word and texture, activation actions and audio clip
 * are packed into one ordered parameter array for its interaction.
 */
using UnityEngine;

public class ARFindLesson : Lesson
{
    public string CheckName;
    public Texture hintTextureFull;
    public string hintWord;
    public int HintWordLength;
    public ActionList StartActions;
    public ActionList foundActions;
    public ActionList finishActions;
    public AudioClip Clip;

    public override object[] SetParam()
    {
        return new object[] { CheckName, foundActions, StartActions, hintWord, finishActions, hintTextureFull, HintWordLength, CheckActivationActions,Clip};
    }
}
