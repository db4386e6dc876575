// Stand-in for FingerGestures (touch gestures for Unity) and its camera toolbox: not FingerGestures; lets the scripts run without it.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
    public static FingerGestures Instance { get; private set; }

    protected void Awake()
    {
        Instance = this;
    }

    internal static bool Dragging(ref Vector3 last, out Vector3 move)
    {
        Vector3 mouse = Input.mousePosition;
        move = mouse - last;
        last = mouse;
        return Instance && Instance.gameObject.activeInHierarchy && Input.GetMouseButton(0) && !Input.GetMouseButtonDown(0);
    }
}

public class TBOrbit : MonoBehaviour
{
    public Transform target;
    public float IdealDistance = 10f;
    public float minDistance = 1f;
    public float maxDistance = 20f;
    public float sensitivity = 0.5f;
    float yaw, pitch;
    Vector3 last;

    protected void Start()
    {
        Vector3 angles = transform.eulerAngles;
        yaw = angles.y;
        pitch = angles.x > 180f ? angles.x - 360f : angles.x;
    }

    protected void LateUpdate()
    {
        Vector3 move;
        if (FingerGestures.Dragging(ref last, out move))
        {
            yaw += move.x * sensitivity;
            pitch = Mathf.Clamp(pitch - move.y * sensitivity, -80f, 80f);
        }
        if (!target) return;
        IdealDistance = Mathf.Clamp(IdealDistance, minDistance, maxDistance);
        transform.rotation = Quaternion.Euler(pitch, yaw, 0f);
        transform.position = target.position - transform.rotation * Vector3.forward * IdealDistance;
    }
}

public class TBDragView : MonoBehaviour
{
    public float sensitivity = 0.2f;
    Vector3 last;

    protected void LateUpdate()
    {
        Vector3 move;
        if (!FingerGestures.Dragging(ref last, out move)) return;
        Vector3 angles = transform.eulerAngles;
        float pitch = angles.x > 180f ? angles.x - 360f : angles.x;
        transform.rotation = Quaternion.Euler(Mathf.Clamp(pitch + move.y * sensitivity, -80f, 80f), angles.y - move.x * sensitivity, 0f);
    }
}
