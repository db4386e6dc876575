using UnityEngine;

/// <summary>
/// Holds the managers and AR objects of the farm scene for global access.
/// </summary>
public class SceneManager : MonoBehaviour
{
    public static SceneManager Instance;

    public LessonLineManager lessonLineManager;
    public UILayerMananger UiLayerMananger;
    public DecorationManager decorationManager;
    public CameraPathManager cameraPathManager;
    public GlobleDialog globleDialog;
    public GameObject ARBehaviour;
    public Camera ARDrawViewCamera;
    public Renderer ARDrawVideoRenderer;
    public ViewBox dogViewBox;

    public void Awake()
    {
        Instance = this;
    }
}
