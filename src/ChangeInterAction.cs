/*
 * Counts texture-change taps and ends once enough have been made. Init pairs each ChangeUI with
 * the ChangeOBject data at its index. ChangeUI.Change increments count after it plays an
 * animation, and update plays OnEnd once count equals the number of ChangeUIs, then zeroes count.
 * Reset swaps the world and show objects back.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChangeInterAction : InterActionBase {

    public static ChangeInterAction Instance;

    public List<ChangeUI> changeUIs;

    public ChangeOBject changeOBject;
    
    public ActionList OnEnd;

    private GameObject WorldOBject;
    private GameObject ShowOBject;

    public int count = 0;

    public void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public override void update()
    {
        // With three ChangeUIs, the third successful tap makes count 3, and the next update
        // triggers OnEnd.
        if (count == changeUIs.Count)
        {
            count = 0;
            if (Player && OnEnd)
            {
                Player.SetCurrent(OnEnd,true);
                Player.Restart(true);
            }
        }
    }

    public void Init(ChangeOBject OBJ)
    {
        base.Init();

        count = 0;
    }


    public override void Init(params object[] param)
    {
        base.Init(param);
        WorldOBject = param[0] as GameObject;
        ShowOBject = param[1] as GameObject;
        changeOBject = param[2] as ChangeOBject; 
        for (int i = 0; i < changeUIs.Count; i++)
        {
            ChangeUI change = changeUIs[i];
            // TryGetData returns the last entry when there are fewer data than buttons, or null
            // when there are none, and ChangeUI.Init ignores a null entry.
            ChangeOBject.ChangeData data = changeOBject.TryGetData(i);
            change.Init(data);
        }
            
        WorldOBject.SetActive(true);
        ShowOBject.SetActive(false);
    }

    public override void Reset()
    {
        base.Reset();
        count = 0;
        WorldOBject.SetActive(false);
        ShowOBject.SetActive(true);
    }
}
