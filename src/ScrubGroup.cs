/*
 * Collects scrub targets: each finished target spawns a copy of its drop item here, and the share
 * of targets finished sets the star count.
 */
using UnityEngine;
using System.Collections.Generic;
public class ScrubGroup : MonoBehaviour {
	public List<ScrubObject> SubObjects = new List<ScrubObject>();

	List<GameObject> drops = new List<GameObject>();

	public void Start()
	{
		foreach(var v in SubObjects)
		{
			v.DragEnd = Drop;
		}
	}
	void Drop(ScrubObject srcobject)
	{
		var dropitem = Instantiate(srcobject.DropItem);
		dropitem.transform.parent = transform;
		dropitem.transform.position = transform.position;
		dropitem.SetActive(true);

		var rigid = dropitem.GetComponent<Rigidbody>();
		if (rigid != null)
		{
			// Range(int,int) excludes the upper bound, so x and z are -1, 0 or 1.
			int x = UnityEngine.Random.Range(-1, 2);
			int z = UnityEngine.Random.Range(-1, 2);
			rigid.AddForce(x*100, -5, z*100);
		}

		drops.Add(dropitem);

        // Integer division, e.g. 5 targets with 2 drops gives 6/5 = 1 star and all 5 give 3.
        int starnum = drops.Count *3/ SubObjects.Count;
        Stars.Star(starnum);
	}

	public void Reset()
	{
		foreach (var v in drops)
		{
			// Spawned copies are destroyed so a new round starts with none.
			Object.Destroy(v);
		}
		drops.Clear();

		foreach (var v in SubObjects)
		{
			v.Reset();
		}
	}
}
