using UnityEngine;

/// <summary>
/// Relays press events to a SpeekObject it looks up lazily: under the placed target instance when
/// put is set, or else the first one in the scene. Until one is found, presses are dropped.
/// </summary>
public class SpeekObjectAgent : MonoBehaviour {
    

    public PutObjectIntoWorld put;
    private SpeekObject speekObject;

    public void Start()
    {
        
    }

    public void Update()
    {
        
            // The lookup repeats every frame until it finds an object.
            if (speekObject == null)
            {
                if (put)
                {
                    speekObject = put.targetInstance.GetComponentInChildren<SpeekObject>();
                }
                else
                {
                    speekObject = FindObjectOfType<SpeekObject>();
                }
            }
        
    }

    public void OnPress(bool pressed)
    {
        if (speekObject)
        {
            speekObject.OnPress(pressed);
        }
    }
}
