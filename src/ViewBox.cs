/*
 * Tracks whether ViewTarget is inside this object's trigger colliders. StartView enables the child
 * colliders and the target. StopView disables both and clears InView itself rather than waiting
 * for an exit event. Start calls StopView, so viewing begins off.
 */
using UnityEngine;

public class ViewBox : MonoBehaviour

{
    public bool InView = false;
    public GameObject ViewTarget;
	public void Start ()
	{
	    StopView();
	}
	
	/// <summary>
	/// The flag is set again on every frame the target stays inside, and cleared when it leaves.
	/// </summary>
	public void OnTriggerStay(Collider other)
	{
	    if (other.gameObject == ViewTarget)
	    {
	        InView = true;
            
	    }
	}
    public void OnTriggerExit(Collider other)
    {
        if (other.gameObject == ViewTarget)
        {
            InView = false;

        }
    }
    public void StartView()
    {
      
        var list = transform.GetComponentsInChildren<Collider>();
        foreach (var collider in list)
        {
            collider.enabled = true;
        }

        if (ViewTarget)
            ViewTarget.SetActive(true);
    }
    public void StopView()
    {
       
        var list = transform.GetComponentsInChildren<Collider>();
        foreach (var collider in list)
        {
            collider.enabled = false;
        }

        if (ViewTarget)
            ViewTarget.SetActive(false);
        InView = false;
    }
    
}
