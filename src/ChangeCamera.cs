/*
 * Toggles the Vuforia camera between front and back, accepting at most one switch every three
 * seconds.
 */
using Integrations.Zxing;
using ZXing;

using UnityEngine ;
using Vuforia;
using System ;

public class ChangeCamera : MonoBehaviour
{
    /// <summary>
    /// The timer starts when the component is created, so calls in its first three seconds are
    /// ignored too. After a switch at 0 s, a call at 2 s is dropped and one at 3.5 s goes through.
    /// </summary>
    DateTime time = DateTime.Now;
    public void Change()
    {
        if (time + TimeSpan.FromSeconds(3) > DateTime.Now)
        {
            return;
        }
        time = DateTime.Now;
        if (CameraDevice.Instance.GetCameraDirection() == CameraDevice.CameraDirection.CAMERA_FRONT)
        {
            changeCamera(CameraDevice.CameraDirection.CAMERA_BACK);
        }
        else
        {
            changeCamera(CameraDevice.CameraDirection.CAMERA_FRONT);
        }
    }
    /// <summary>
    /// The device is stopped and deinitialised before Init, then restarted whether Init succeeded
    /// or not. The result reports only Init.
    /// </summary>
    bool changeCamera(CameraDevice.CameraDirection direction)
    {
        bool result = false;
        CameraDevice.Instance.Stop();
        CameraDevice.Instance.Deinit();
        
        if (CameraDevice.Instance.Init(direction))
        {
            result = true;
        }
        CameraDevice.Instance.Start();
        return result;
    }
}
