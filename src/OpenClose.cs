using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Activates everything in Opens, then deactivates everything in Closes, and ends. An object in
/// both lists ends up inactive.
/// </summary>
public class OpenClose : FarmActionBase
{
	public List<GameObject> Opens=new List<GameObject>();
	public List<GameObject> Closes=new List<GameObject>();
	public override void Play (System.Action end)
	{
		base.Play (end);
		foreach(GameObject o in Opens){
			o.SetActive(true);
		}
		foreach(GameObject c in Closes){
			c.SetActive(false);
		}
		End ();
	}
}
