/*
 * Shows the effect volume on the bar at start; Change writes the bar value back to it.
 */
using UnityEngine;

public class EffectVolum : MonoBehaviour {
    public UIProgressBar bar;
    public void Start()
    {
        bar.value = GlobeAudio.Instance.GameVolume.effectSound;
    }

    public void Change()
    {
     GlobeAudio.Instance.GameVolume.effectSound=bar.value;
    }

}
