/*
 * Captures the ScreenShot camera's view and saves it to the album through OSPNative, showing a
 * localized share-failure error if starting this throws.
 */
using UnityEngine;

public class ClickShare:MonoBehaviour
{
    public ScreenShot ScreenShot;

    public void Share()
    {
        try
        {
            OSPNative.GetCapture(ScreenShot.ShotCamera, OSPNative.SaveToAlbum);
        }
        catch (System.Exception e)
        {
            Debug.Log(e);
            GlobleMessage.Instance.ShowError(Assets.Script.MulityLanguage.ErrorTextString.ShareFail);
        }
    }
}
