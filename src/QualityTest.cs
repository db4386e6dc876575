/*
 * Adds six debug console buttons that switch the quality level by index when pressed. Otherwise
 * the component does nothing.
 */
using UnityEngine;

public class QualityTest : MonoBehaviour {

	// Use this for initialization
	void Start () 
    {   
	    // Indices refer to the order of levels in the project's Quality settings. The labels
	    // follow Unity's default list, Fastest 0 to Fantastic 5, so reordered levels would
	    // mislabel the buttons.
	    DebugConsole.AddButton("[Beautiful]", () =>
        {
            QualitySettings.SetQualityLevel(4); 
        });

        DebugConsole.AddButton("[Fantastic]", () =>
        {
            QualitySettings.SetQualityLevel(5);            
        });

        DebugConsole.AddButton("[Fast]", () =>
        {
            QualitySettings.SetQualityLevel(1);
        });

        DebugConsole.AddButton("[Fastest]", () =>
        {
            QualitySettings.SetQualityLevel(0);
        });

        DebugConsole.AddButton("[Good]", () =>
        {
            QualitySettings.SetQualityLevel(3);
        });

        DebugConsole.AddButton("[Simple]", () =>
        {
            QualitySettings.SetQualityLevel(2);
        });
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
