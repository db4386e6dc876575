/*
 * Draws lines and points as NGUI sprites under a parent sprite through static methods that share
 * one pen state. StartDraw sets the parent, color and thickness and puts the pen at the origin.
 * MoveTo moves the pen, LineTo draws from the pen and moves it, and DrawPoint drops a square.
 * Prefabs come from the instance stored in Awake, so one must have woken, and StartDraw must have
 * run, before any drawing.
 */
using System;
using Assets.Tools.Script.Helper;
using UnityEngine;

public class GBDrawLine : MonoBehaviour
{
    private static UISprite _parent;

    private static Color _color;
    public static GBDrawLine _instance;

    private static Vector2 _curr;


    public GameObject LinePrefab;
    public GameObject PointPrefab;
    public UISprite parent;
    public Color color;

    public static void StartDraw(UISprite parent, Color color, int thickness)
    {
        _thickness = thickness;
        _color = color;
        _parent = parent;
        _curr = Vector2.zero;
    }

    public static GameObject DrawPoint(Vector2 to)
    {
        var line = GameObjectUtilities.AddInstantiate(_parent.gameObject, _instance.PointPrefab);
        var sprite = line.GetComponent<UISprite>();
        // One above the parent's depth, so NGUI draws it over the parent sprite.
        sprite.depth = _parent.depth + 1;
        sprite.color = _color;
        sprite.width = _thickness;
        sprite.height = _thickness;
        // The pen does not move, so the next line still starts at the previous pen position.
        line.transform.localPosition = new Vector3(to.x, to.y, 0);
        return line;
    }

    public static GameObject LineTo(Vector2 to, bool adjustLength = false)
    {
        if (adjustLength)
        {
            // Extends the segment 2 units past the target: from (0,0) to (10,0) it ends at (12,0),
            // and the pen moves there.
            Vector2 direction = (to - _curr).normalized * 2;
            to += direction;
        }

        var line = DrawLine(_curr, to);
        _curr = to;

        return line;
    }

    public static void MoveTo(Vector2 to)
    {
        _curr = to;
    }

    private static int _thickness;

    private static GameObject DrawLine(Vector2 p1, Vector2 p2)
    {
        var p1p = new Vector3(p1.x, p1.y, 0);
        var p2p = new Vector3(p2.x, p2.y, 0);
        Vector2 direction = p2 - p1;
        var line = GameObjectUtilities.AddInstantiate(_parent.gameObject, _instance.LinePrefab);

        var sprite = line.GetComponent<UISprite>();
        sprite.depth = _parent.depth + 1;
        sprite.color = _color;
        // Sprite sizes are whole numbers, so the length rounds up: 5.2 becomes 6.
        sprite.width = (int)Math.Ceiling(p1p.DistanceTo(p2p));
        sprite.height = _thickness;
        line.transform.localPosition = new Vector3(p1.x, p1.y, 0);

        // The segment's angle in radians, turned into degrees about z; (0,0) to (0,10) gives 90.
        float angle = (float)Math.Atan2(direction.y, direction.x);
        Quaternion rotation = new Quaternion();
        rotation.eulerAngles = new Vector3(0, 0, (float)(angle * 180 / Math.PI));
        line.transform.localRotation = rotation;

        return line;
    }
    void Awake()
    {
        _instance = this;
    }

    public void EndDraw()
    {
        // Destroy takes effect at the end of the frame, so children keep their indices while the
        // loop runs.
        for (int i = 0; i < _parent.transform.childCount; i++)
        {
            Destroy(_parent.transform.GetChild(i).gameObject);
        }
    }

    public void StartDraw()
    {
        // Uses the inspector's parent and color with a thickness of 10.
        StartDraw(parent, color, 10);
    }

    [ContextMenu("test")]
    public void Test()
    {
        LineTo(new Vector2(100, 100));
    }
}
