/*
 * Removes the object placed by PutObject, either destroying it at once or only deactivating it,
 * then ends.
 */
using UnityEngine;

public class RemovePutObject : FarmActionBase
{
	public PutObjectIntoWorld PutObject;
	public bool Destroy=true;

	public override void Play (System.Action end)
	{
		base.Play (end);
		if(PutObject.targetInstance){
			if(Destroy){
				DestroyImmediate( PutObject.targetInstance);
			}else{
				PutObject.targetInstance.SetActive(false);
			}
		}
		End ();
	}
}
