/*
 * Drag image for a plant that reports entering and leaving a basket collider to the callbacks
 * PlantInterAction sets in Init and clears in Reset.
 */
using UnityEngine;
public class PlantUIGameObject : MonoBehaviour {
	public System.Action<BasketUIGameObject.PlantType> OnEnter;
	public System.Action<BasketUIGameObject.PlantType> OnExit;
	public BasketUIGameObject.PlantType PlantType;
	public UITexture DragUI;
	public void Start()
	{
		if (DragUI == null)
		{
			DragUI = GetComponent<UITexture>();
		}
	}
	public void OnTriggerEnter(Collider other)
	{
		var go = other.gameObject;
		BasketUIGameObject basket = go.GetComponent<BasketUIGameObject>();
		// Without a listener the state number stays as is; entering sets it to 2 and leaving sets
		// it back to 1.
		if (basket && OnEnter!=null)
		{
			PlantInterAction.Instance.state.StateNum = 2;
			OnEnter.Invoke(basket.plantType);
		}
	}
	public void OnTriggerExit(Collider other)
	{
		var go = other.gameObject;
		BasketUIGameObject basket = go.GetComponent<BasketUIGameObject>();
		if(basket && OnExit!=null)
		{
			PlantInterAction.Instance.state.StateNum = 1;
			OnExit.Invoke(basket.plantType);
		}
	}
}
