/*
 * On Start, places this game object itself into the world through the base Play.
 */
using UnityEngine;

public class PutIntoWorld : PutObjectIntoWorld {

	// Use this for initialization
	public new void Start () {
		target=this.gameObject;
		Play(null);

	}
	public override void Play (System.Action end)
	{
		base.Play (end);
		
	}
}
