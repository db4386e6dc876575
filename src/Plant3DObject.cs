/*
 * Basket progress display and draggable plant. BasketUIGameObject shows its first Progress
 * textures and can swap the texture of the newest one. Plant3DGameObject drives a press state
 * shared through PlantInterAction.Instance.state.StateNum. In that state 0 is idle and a press
 * moves it to 1. Releasing from 1 or 2 returns it to 0 after calling ReleaseUI or ReleaseOnBasket.
 */
using UnityEngine;
using System.Collections.Generic;

public class BasketUIGameObject : MonoBehaviour {
    public enum PlantType
    {
        Fruit,
        Vegetable,
    }
    public PlantType plantType;
    public int Progress=0;
    public List<UITexture> PlanTextures = new List<UITexture>();
    public void ShowProgress()
    {
        for (int i = 0; i < PlanTextures.Count; i++)
        {
            // Progress 2 with four textures shows the first two and hides the last two.
            if (i < Progress)
            {
                PlanTextures[i].gameObject.SetActive(true);
            }
            else
            {
                PlanTextures[i].gameObject.SetActive(false);
            }
        }
    }
    public void TrySetPlantTexture(Texture texture)
    {
        // Only the newest visible texture changes; Progress 0 or Progress beyond the list does
        // nothing.
        if (Progress > 0 && PlanTextures.Count >= Progress)
        {
            PlanTextures[Progress-1].mainTexture = texture;
        }
    }
    public void Reset()
    {
        Progress = 0;
        ShowProgress();
    }
}
public class Plant3DGameObject : FGUIInput {
    public Texture dragUI;
    public Texture basketUI;

    public System.Action<Plant3DGameObject> PickAndShowUI;
    public System.Action<Plant3DGameObject> ReleaseUI;
    public System.Action<Plant3DGameObject> ReleaseOnBasket;
    public System.Action<Plant3DGameObject> DragUI;

    public override void OnPress(bool pressed)
    {
        base.OnPress(pressed);
        // Each branch returns, so one press event changes state at most once; a press in state 1
        // or 2 matches no branch and is ignored.
        if (PlantInterAction.Instance.state.StateNum == 0&&pressed)
        {
            PlantInterAction.Instance.state.StateNum = 1;

            if (PickAndShowUI != null)
            {
                PickAndShowUI(this);
            }
            return;
        }
        if (PlantInterAction.Instance.state.StateNum == 1 && !pressed)
        {
            if (ReleaseUI != null)
            {
                ReleaseUI(this);
            }
            PlantInterAction.Instance.state.StateNum = 0;
            return;
        }
        if (PlantInterAction.Instance.state.StateNum == 2 && !pressed)
        {
            if (ReleaseOnBasket != null)
            {
                ReleaseOnBasket(this);
            }
            PlantInterAction.Instance.state.StateNum = 0;
            return;
        }
    }

    void OnDrag(Vector2 delta)
    {
        // Drag is reported only while something is held, in state 1 or 2.
        if (PlantInterAction.Instance.state.StateNum == 1 || PlantInterAction.Instance.state.StateNum == 2)
        {
            if (DragUI != null)
            {
                DragUI(this);
            }
        }
    }

}
