using UnityEngine;

/// <summary>
/// The animal looks at the view target dragged on screen; dropped far away, the target object lands
/// there and the animal fetches it. State: 0 idle, 1 held, 2 released far.
/// </summary>
public class LookInterAction : InterActionBase
{
    [System.Serializable]
    public class LookAnimal
    {
        public Character character;
        public GameObject pickTarget;
    }

    public static LookInterAction Instance;

    public LookAnimal Animal = new LookAnimal();
    public UIViewTarget viewTarget;
    public ActionList OnEnd;

    int count;
    Vector3 targetStart;

    public void Awake()
    {
        Instance = this;
    }

    public override void Init(params object[] param)
    {
        base.Init(param);
        count = 0;
        targetStart = Animal.pickTarget.transform.position;
        if (viewTarget.viewBox == null)
        {
            viewTarget.viewBox = SceneManager.Instance.dogViewBox;
        }
        viewTarget.viewBox.StartView();
        viewTarget.OnDragAction = Drag;
        viewTarget.DragUI = Drag;
        viewTarget.OnRelease = Release;
        viewTarget.OnReleaseOnGround = ReleaseOnGround;
        SetPickOver(PickOver);
    }

    public override void ResetState()
    {
        base.ResetState();
        Stars.Hide();
        viewTarget.OnDragAction = viewTarget.DragUI = viewTarget.OnRelease = viewTarget.OnReleaseOnGround = null;
        SetPickOver(null);
        if (viewTarget.viewBox)
        {
            viewTarget.viewBox.StopView();
        }
        Animal.character.pick.Release();
        Animal.character.Reset();
        Animal.pickTarget.SetActive(true);
        ReleaseObject();
    }

    void SetPickOver(System.Action onPickOver)
    {
        PickAnimBehaviour pickAnim = Animal.character.anim.GetBehaviour<PickAnimBehaviour>();
        if (pickAnim)
        {
            pickAnim.OnPickOver = onPickOver;
        }
    }

    // The handle follows the pointer, in pixels from the screen centre as PlantInterAction places
    // its UI.
    void Drag(UIViewTarget target)
    {
        target.transform.localPosition = new Vector3(Input.mousePosition.x - Screen.width / 2, Input.mousePosition.y - Screen.height / 2);
    }

    void Release(UIViewTarget target)
    {
        target.transform.localPosition = target.startPostion;
    }

    // The object lands on the ground under the view target and the animal goes for it.
    void ReleaseOnGround(UIViewTarget target)
    {
        Vector3 pos = target.viewBox.ViewTarget.transform.position;
        Transform pick = Animal.pickTarget.transform;
        pick.position = new Vector3(pos.x, targetStart.y, pos.z);
        Animal.pickTarget.SetActive(true);
        Animal.character.pick.SetPickTarget(pick);
        Animal.character.move.MoveTo(pick);
    }

    // End of the pick animation: the animal takes the object and brings it back.
    void PickOver()
    {
        if (state.StateNum == 2)
        {
            Animal.character.pick.Pick();
            Animal.character.move.MoveBack();
        }
    }

    /// <summary>
    /// One fetch done: a star each, and the end actions from the third on.
    /// </summary>
    public void PlayCount()
    {
        count++;
        Stars.Star(count);
        if (count >= 3 && Player && OnEnd)
        {
            Player.SetCurrent(OnEnd, true);
            Player.Restart(false);
        }
    }

    /// <summary>
    /// Puts the fetched object back where it started and the handle back at rest.
    /// </summary>
    public void ReleaseObject()
    {
        Animal.pickTarget.transform.position = targetStart;
        viewTarget.transform.localPosition = viewTarget.startPostion;
    }
}
