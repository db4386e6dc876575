/*
 * Keeps the last World to wake as Instance and parents objects under it, then sets their local
 * position, scale and rotation in that order.
 */
using UnityEngine;

/// <summary>
/// The root that placed objects are put under.
/// </summary>
public class World : MonoBehaviour
{
    public static World Instance;

    public Transform WPos;

    public void Awake()
    {
        Instance = this;
    }

    public void PutIntoWorld(GameObject obj, Vector3 localPosition, Vector3 localScale, Vector3 localEuler)
    {
        obj.transform.parent = transform;
        obj.transform.localPosition = localPosition;
        obj.transform.localScale = localScale;
        obj.transform.localEulerAngles = localEuler;
    }
}
