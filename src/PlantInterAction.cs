/*
 * Runs the harvest interaction: plants handed in through Init are each wired to this object's drag
 * callbacks, and dragging a plant hides its model and shows a flat image that follows the pointer
 * until it is released or dropped on the basket. Each basket drop hides the plant, advances basket
 * progress and awards stars. Once no plant remains active, update switches the player to OnEnd and
 * restarts it once. Reset unhooks every callback and reverses the tweens Init started.
 */
using UnityEngine;
using System.Collections.Generic;
using Vuforia;
public class PlantInterAction : InterActionBase
{
	public static PlantInterAction Instance;
	public Camera uiCamera;
    
    public PlantUIGameObject plantUI;
    public BasketUIGameObject BasketUI;
    List<Plant3DGameObject> plant3D = new List<Plant3DGameObject>();
    GameObject PlantField;
    GameObject Plant4Show;

	public ActionList OnEnd;
    bool over;

    #region MonoBehaviour
	public void Awake()
	{
		Instance = this;

		gameObject.SetActive(false);
	}

	public override void Init(params object[] param)
	{
        over = false;
		base.Init(param);
		// Slots are read by position, in the order the tracking handler fills them: plant list,
		// field object, display object.
		plant3D = param[0] as List<Plant3DGameObject>;
        PlantField = param[1] as GameObject;
        Plant4Show = param[2] as GameObject;
        PlantField.SetActive (true);

		if(plant3D != null)
        foreach(var v in plant3D)
		{
			v.DragUI = DragUI;
			v.ReleaseUI = ReleaseUI;
			v.PickAndShowUI = PickAndShowUI;
			v.ReleaseOnBasket = ReleaseOnBasket;
			v.gameObject.SetActive(true);
		}

		plantUI.OnEnter = EnterBasket;
		plantUI.OnExit = ExitBasket;

		BasketUI.Reset();

        UITweener tweener;
        tweener = PlantField.GetComponent<UITweener>();
        if (tweener)
        {
            // Init plays the field tween forward and the display tween in reverse; Reset plays
            // them the other way.
            tweener.PlayForward();
        }
        tweener = Plant4Show.GetComponent<UITweener>();
        if (tweener)
        {
            tweener.PlayReverse();
        }
	}

	bool dragingUI;
	public float DragSpeed = 10;
	#region update
	public override void update()
	{
		// After Reset sets the list to null, the next update deactivates this object.
		if (plant3D.IsNullOrEmpty())
		{
			gameObject.SetActive(false);
			return;
		}

		if (dragingUI)
		{
			Vector3 pos = uiCamera.ScreenToWorldPoint(Input.mousePosition);
			plantUI.transform.position = pos;
		}

		if (!over)
		{
			// over makes the finish run once per round; Init and Reset clear it.
			if (!plant3D.Exists(e => e.gameObject.activeSelf))
			{
				over = true;
				Player.SetCurrent(OnEnd, true);
				Player.Restart(true);
			}
		}
	}
	#endregion
	#endregion

	public override void Reset()
	{
        over = false;
        Stars.Hide();
        base.Reset();
		// Passing null hides the drag image and stops following without touching any plant
		// renderer.
		ReleaseUI(null);

		if (plant3D != null)
		foreach(var v in plant3D)
		{
			v.DragUI = null;
			v.ReleaseUI = null;
			v.PickAndShowUI = null;
			v.ReleaseOnBasket = null;
		}
		plantUI.OnEnter = null;
		plantUI.OnExit = null;
		
		BasketUI.Reset();

		plant3D = null;

        if (PlantField)
        {
            UITweener tweener;
            tweener = PlantField.GetComponent<UITweener>();
            if (tweener)
            {
                tweener.PlayReverse();
            }
        }

        if (Plant4Show)
        {
            UITweener tweener;
            tweener = Plant4Show.GetComponent<UITweener>();
            if (tweener)
            {
                tweener.PlayForward();
            }
        }
	}

	#region 
	void PickAndShowUI(Plant3DGameObject plant)
	{
        //隐藏种子模型
		plant.GetComponent<Renderer>().enabled = false;

        //显示相应的UI
		plantUI.DragUI.mainTexture =  plant.dragUI;
		plantUI.gameObject.SetActive(true);
		// Converts the pointer to an offset from the screen centre, e.g. pointer (500,300) on a
		// 1000x600 screen gives (0,0).
		plantUI.transform.localPosition = new Vector3(Input.mousePosition.x-Screen.width/2,Input.mousePosition.y-Screen.height/2);
	}
    //UI拖拽
	void DragUI(Plant3DGameObject plant)
	{
		dragingUI = true;
	}

    //进入槽
	void EnterBasket(BasketUIGameObject.PlantType plantType)
	{
		Debug.Log("移入的植物是"+plantType);
	}
    //退出槽
	void ExitBasket(BasketUIGameObject.PlantType plantType)
	{
		Debug.Log("移出的植物是"+plantType);
	}
    //松手后物体归位
	void ReleaseUI(Plant3DGameObject plant)
	{
		if (plant) plant.GetComponent<Renderer>().enabled = true;
		dragingUI = false;
		plantUI.gameObject.SetActive(false);
	}
    //拖拽到槽中
	void ReleaseOnBasket(Plant3DGameObject plant)//进入收获槽中
	{
		dragingUI = false;
        //隐藏植物模型
		plant.gameObject.SetActive(false);
		plant.GetComponent<Renderer>().enabled = true;
		plantUI.gameObject.SetActive(false);
		BasketUI.Progress++;
		BasketUI.TrySetPlantTexture(plant.basketUI);
        // Integer division scales progress against the plant count, e.g. 4 plants with 2 in the
        // basket gives 2*3/4 = 1 star.
        Stars.Star (BasketUI.Progress * 3 / plant3D.Count);

		ShowBasketUI();	
	}
	#endregion

	void ShowBasketUI()
	{
		BasketUI.ShowProgress();
	}
}
