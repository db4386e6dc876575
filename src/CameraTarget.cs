using UnityEngine;

public class CameraTarget : MonoBehaviour {


    public TBOrbit tbo;

    public Transform OrginTarget;

    // Use this for initialization
    void Start()
    {
        // Remembers the orbit's starting target unless one was assigned in the Inspector, so
        // Revert can restore it.
        if (tbo&&!OrginTarget)
        {
            OrginTarget = tbo.target;
        }
    }

    public void SetTarget(Transform target)
    {
        tbo.target = target;
    }

    public void Revert()
    {
        tbo.target = OrginTarget;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
