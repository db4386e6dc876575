/*
 * Shows, hides or toggles its own GameObject through three virtual methods. Toggling reads
 * activeSelf and ignores whether parents are active.
 */
using UnityEngine;

public class OpenCloseUI : MonoBehaviour {
	public virtual void OpenClose () 
    {
        this.gameObject.SetActive(!this.gameObject.activeSelf);
	}

    public virtual void Open()
    {
        this.gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        this.gameObject.SetActive(false);
    }
}
