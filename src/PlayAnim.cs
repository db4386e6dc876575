using UnityEngine;

/// <summary>
/// Drives an Animator, taken from the placed object when none is assigned. It either plays
/// StateName or sets parameter Key from the text in value, then ends after EndSecound seconds.
/// </summary>
public class PlayAnim : FarmActionBase
{
	public enum AnimParamType{
		BOOL,FLOAT
	}
	public PutObjectIntoWorld PutObject;
	public Animator anim;
	public ParticleSystem particle;
	public string StateName;
	public string Key;
	public AnimParamType valueType;
	public string value;
	public float EndSecound=1;

	public override void Play (System.Action end)
	{
		base.Play (end);
		if (anim==null&&PutObject!=null&&PutObject.targetInstance) {
			anim=PutObject.targetInstance.GetComponentInChildren<Animator>();
		}
		// The parameter path runs only when StateName has no text.
		if(StateName.IsNOTNullOrEmpty()){
			anim.Play(StateName);
		}else{
			switch(valueType){
			case AnimParamType.BOOL:
				// value must be text that Convert.ToBoolean accepts, such as "True" or "false".
				anim.SetBool(Key,System.Convert.ToBoolean(value));
				break;
			case AnimParamType.FLOAT:
				anim.SetFloat(Key,(float)System.Convert.ToDouble(value));
				break;
			
			}
		}
		if(particle){
			particle.Play();
		}
		Invoke ("End", EndSecound);

	}


}
