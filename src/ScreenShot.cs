using UnityEngine;

/// <summary>
/// Holds the camera whose picture the share button saves to the album.
/// </summary>
public class ScreenShot : MonoBehaviour
{
    public Camera ShotCamera;
}
