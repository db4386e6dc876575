using UnityEngine;

public class MagnifyingGlass : MonoBehaviour
{
    public UITexture texture;
    public Camera ArCamera;
    public RenderTexture ArTexture;
    public Texture defaultText;
    // Use this for initialization
    public void Start()
    {
        // Sized to the screen when it starts; a later change of resolution is not followed.
        ArTexture = new RenderTexture(Screen.width, Screen.height, 16);
        ArCamera.targetTexture = ArTexture;
        texture.mainTexture = ArTexture;
    }

    // Update is called once per frame
    public void Update()
    {
        // Shows the fallback texture while the AR camera is inactive.
        if (!ArCamera.gameObject.activeInHierarchy)
        {
            texture.mainTexture = defaultText;
            return;
        }
        ArCamera.targetTexture = ArTexture;
        texture.mainTexture = ArTexture;
    }

    public void OnDestroy()
    {
        // The screen-sized texture made in Start is this component's own.
        Destroy(ArTexture);
    }
}
