/*
 * Places the line sprite at the start point and stretches its x scale to the distance to the end
 * point. Test draws from the origin to (200,200,200), a length of about 346.
 */
using UnityEngine;

public class DrawLine : MonoBehaviour {
    public UISprite Line;

    public void Draw(Vector3 from, Vector3 to)
    {
        Line.transform.localPosition = from;
        float distance = Vector3.Distance(to, from);
        Line.transform.localScale = new Vector3(distance,1,1);
    }


    [ContextMenu("Test")]
    public void Test()
    {
        Draw(Vector3.zero,Vector3.one*200);
    }

}
