/*
 * A button that, when clicked, puts its texture on the renderer of ChangeInterAction's current
 * object and plays its animation state. Init fills the icon, texture and state name from
 * ChangeOBject data.
 */
using UnityEngine;

public class ChangeUI : MonoBehaviour {

    public UITexture ShowUI;
    public Texture Textrue;

    public string ChangeAnimStateName;
	
	
	public void Awake()
	{
	    if (ShowUI == null)
	    {
	        ShowUI = GetComponent<UITexture>();
	        
	    }
	}

    public void Init(ChangeOBject.ChangeData data)
    {
        if (data == null)
        {
            return;
        }
        ShowUI.mainTexture = data.ShowUI;
        Textrue = data.Textrue;
        ChangeAnimStateName = data.ChangeAnimStateName;
    }
	
	public void Change()
	{
	    ChangeOBject co = ChangeInterAction.Instance.changeOBject;
	    if (co == null)
	    {
	        return;
	    }
	    Renderer rd = co.GetComponent<Renderer>();
	    if (rd == null)
	    {
	        return;
	    }
	    // sharedMaterial changes the material that every renderer using it shares, not a
	    // per-object copy.
	    rd.sharedMaterial.mainTexture = Textrue;
        Animator anim  = co.animator;
	    if (anim)
	    {
	        anim.Play(ChangeAnimStateName);
	        // count rises only when the object has an animator, so taps on an object without one
	        // never finish the interaction.
	        ChangeInterAction.Instance.count++;
	    }
	}

    void OnClick()
    {
        Change();
    }
}
