/*
 * Counts drag-overs and, on reaching max (five by default), reports to its group and hides itself.
 */
using UnityEngine;

public class ScrubObject : FGUIInput {
	public System.Action<ScrubObject> DragEnd;
	public GameObject DropItem;
	
	public float current = 0;
	public PlayEffectSound sound;
	public float max = 5;

	public void Start () {
		Reset();
	}

	void OnDragOver (GameObject go)
	{
		// Ground turns this back on when the press is released.
		FingerGestures.Instance.gameObject.SetActive(false);
		if (sound)
		{
			sound.PlayWithoutEnd();
		}
		current++;
		if(current>=max)
		{
			if(DragEnd!=null){
				DragEnd(this);
			}
			gameObject.SetActive(false);
		}
	}

	public void Reset()
	{
		var col = GetComponent<Collider>();
		col.enabled = true;
		gameObject.SetActive(true);
		current = 0;
	}
}
