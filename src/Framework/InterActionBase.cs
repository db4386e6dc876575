using UnityEngine;

/// <summary>
/// Base of every interaction: Init shows and starts it, update runs each frame until End, Reset
/// puts it back to state 0.
/// </summary>
public class InterActionBase : MonoBehaviour
{
    [System.Serializable]
    public class InterActionState
    {
        public int StateNum;
    }

    public ActionPlayer Player;
    [HideInInspector]
    public InterActionState state = new InterActionState();

    // The starter that started this interaction, told when it ends.
    internal InterActionStarter starter;
    bool running;

    public virtual void Init(params object[] param)
    {
        state.StateNum = 0;
        running = true;
        gameObject.SetActive(true);
    }

    public virtual void Reset()
    {
        state.StateNum = 0;
        ResetState();
    }

    public virtual void ResetState()
    {
    }

    public virtual void update()
    {
    }

    public virtual void End()
    {
        running = false;
        if (starter != null)
        {
            starter.Actting = false;
            starter = null;
        }
    }

    void Update()
    {
        if (running)
        {
            update();
        }
    }
}
