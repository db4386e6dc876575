using UnityEngine;

/// <summary>
/// Loading screen shown by ChangeScene while a load runs; shows CurrentProcess of MaxProcess.
/// </summary>
public class LoadingUI : MonoBehaviour
{
    public float CurrentProcess;
    public float MaxProcess = 100;

    public UIProgressBar bar;
    public UILabel label;

    public void Update()
    {
        if (MaxProcess <= 0) { return; }
        float value = Mathf.Clamp01(CurrentProcess / MaxProcess);
        if (bar)
        {
            bar.value = value;
        }
        if (label)
        {
            label.text = (int)(value * 100) + "%";
        }
    }
}
