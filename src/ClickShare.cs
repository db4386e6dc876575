using UnityEngine;

public class ClickShare:MonoBehaviour
{
    public ScreenShot ScreenShot;

    public void Share()
    {
    }
}
