/*
 * Shows the background volume on the bar at start; Change writes the bar value back to it.
 */
using UnityEngine;

public class AudioVolum : MonoBehaviour {
    public UIProgressBar  bar;

    public void Start()
    {
        bar.value = GlobeAudio.Instance.GameVolume.backgroundSound;
    }

    public void Change()
    {
        GlobeAudio.Instance.GameVolume.backgroundSound = bar.value;
    }


}
