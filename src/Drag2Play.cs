using UnityEngine;

/// <summary>
/// Sums vertical drag movement between drag start and drag end. It plays the animator state when
/// the total is below -1, that is, a net downward drag of more than one unit.
/// </summary>
public class Drag2Play : FGUIInput
{
    public Animator anim;
    public string StateName;


    private float DeltaY;

    void OnDrag(Vector2 delta)
    {
        DeltaY += delta.y;
    }

    public override void OnDragStart()
    {
        base.OnDragStart();
        DeltaY = 0;
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();

        if (DeltaY < -1)
        {
            Debug.Log(DeltaY);
            if (anim)
            {
                anim.Play(StateName);
            }
        }
        DeltaY = 0;
    }


}
