/*
 * Stores speaking and listening flags that Character copies into the Animator's speek and listen
 * parameters.
 */
using UnityEngine;
/// <summary>
/// 说话行为的默认实现
/// </summary>
public class SpeekDefault : MonoBehaviour ,ICharacterBehaviour.ISpeek
{

    public bool Speeking { get; private set; }
    public bool Listening { get; private set; }

    public void Speek(bool speeking)
    {
        this.Speeking = speeking;
    }

    public void Listen(bool listening)
    {
        this.Listening = listening;
    }
}
