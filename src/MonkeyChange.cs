/*
 * Turns on only the placed object's child at index, then shows and plays the sprite animation and
 * ends.
 */
using UnityEngine;

public class MonkeyChange : FarmActionBase
{
	public PutObjectIntoWorld PutInto;
	public UISpriteAnimation Animation;
	public int index;
	public override void Play (System.Action end)
	{
		base.Play (end);
		if(PutInto.targetInstance){
		
			// An index outside the child range leaves every child as it is. For example, index 3
			// with three children changes nothing.
			if(PutInto.targetInstance.transform.childCount>index){
				for(int i=0;i<PutInto.targetInstance.transform.childCount;i++){
					Transform child=PutInto.targetInstance.transform.GetChild(i);
					child.gameObject.SetActive(i==index);
				}
			}
			Animation.gameObject.SetActive(true);
			Animation.Play();
		}
		End ();
	}
}
