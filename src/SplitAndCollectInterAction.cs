/*
 * Chains a split stage into a collect stage. Init hands its params to the split interaction and
 * subscribes to its split end. When that fires, the plant components on the split pieces go to the
 * plant interaction together with the world and show objects. Awake sets the singleton and hides
 * its object.
 */
using UnityEngine;

public class SplitAndCollectInterAction : InterActionBase
{
    public static SplitAndCollectInterAction Instance;
    GameObject WorldOBject;
    GameObject ShowOBject;

    public void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }
    public override void Init(params object[] param)
    {
        base.Init();
        WorldOBject = param[1] as GameObject;
        ShowOBject = param[2] as GameObject;
        SplitInterAction.Instance.Init(param);
        SplitInterAction.Instance.SplitEnd = SplitEnd;
    }
    public override void Reset()
    {
        base.Reset();
        PlantInterAction.Instance.Reset();
        SplitInterAction.Instance.Reset();
    }
    void SplitEnd()
    {
        var list = new System.Collections.Generic.List<Plant3DGameObject>();
        foreach (Transform item in SplitInterAction.Instance.splitObj.SubObjects)
        {
            var plant = item.GetComponent<Plant3DGameObject>();
            // Pieces without a Plant3DGameObject are skipped.
            if (plant)
                list.Add(plant);
        }
        PlantInterAction.Instance.Init(list, WorldOBject, ShowOBject);
    }
    public override void update()
    {

    }
}
