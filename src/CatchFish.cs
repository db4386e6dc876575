/*
 * Holds a net flag that StartNet raises and EndNet lowers. While the flag is up, a drag-over event
 * logs and lowers it, so only the first drag-over after StartNet acts.
 */
using System.Collections.Generic;
using UnityEngine;

public class CatchFish : MonoBehaviour
{
    public bool Net = false;
    public List<GameObject> fishes=new List<GameObject>();
	void Start ()
	{
	

	}
    void OnDragOver(GameObject go)
    {
        if (Net)
        {
            Debug.Log("OnDragOver");
          
            EndNet();
        }
    }

    public void StartNet()
    {
        Net = true;
    }
    public void EndNet()
    {

        Net = false;
    }
}
