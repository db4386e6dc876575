/*
 * Shows the trail only while the left mouse button is held.
 */
using UnityEngine;

public class PressTrail : MonoBehaviour
{
    public TrailRenderer Trail;

    void Start()
    {

    }
    void Update()
    {
        if (Trail)
        {
            Trail.enabled = Input.GetMouseButton(0);
        }
    }
}
