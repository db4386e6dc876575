/*
 * While the ViewBox target is in view, turns the object toward it and adds angle offsets about
 * SpecialUp and SpecialForward. If the look direction moves too far from the limit's forward, the
 * object eases back toward its starting rotation instead. Out of view, its local rotation turns
 * back to identity at 0.5 degrees per frame.
 */
using UnityEngine;

public class Look2GameObject : MonoBehaviour
{
    [SerializeField] public Transform limit;
    [SerializeField] public float limitOffset;
    [SerializeField] public ViewBox view;
    private Quaternion startrot;
    private Quaternion tr;
    public Vector3 SpecialUp;
    public float AngleAxis;
    public Vector3 SpecialForward;
    public float AngleAxisF;
    private void Start()
    {
        startrot = transform.rotation;
        tr = startrot;
    }
    public void Update()
    {
        if (view.InView)
        {
            // Restores the rotation applied last frame, which tr keeps, before the new look
            // rotation is computed.
            transform.rotation = tr;
            var preRot = transform.rotation;
            Quaternion rot = Quaternion.LookRotation(view.ViewTarget.transform.position - transform.position, SpecialUp);
            var rotoffset = Quaternion.AngleAxis(AngleAxis, SpecialUp);
            rotoffset = rotoffset * Quaternion.AngleAxis(AngleAxisF, SpecialForward);

            transform.rotation = rot;
            // The dot product of two unit forwards is the cosine of the angle between them. A
            // limitOffset of 0.5 triggers the easing back once the object faces more than 60
            // degrees away from the limit.
            if (limit && Vector3.Dot(limit.forward, transform.forward) < limitOffset)
            {
                // The object eases from the last rotation toward the start rather than snapping.
                // Storing the result in tr carries the easing over into the next frame.
                transform.rotation = Quaternion.Slerp(tr, startrot, Time.deltaTime * 2);
                tr = transform.rotation;
            }
            else
            {

                transform.rotation = transform.rotation * rotoffset;
                tr = transform.rotation;
            }
        }
        else
        {
            transform.localRotation = Quaternion.RotateTowards(transform.localRotation, Quaternion.Euler(Vector3.zero), 0.5f);
        }


    }
}
