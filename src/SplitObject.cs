/*
 * An object made of pieces that fall apart when split, and each piece needs a Collider and a
 * Rigidbody. Awake records each piece's position and makes it inert, with collider and gravity
 * off. Split turns both on and pushes the pieces alternately forward and back, then disables the
 * parent collider so it takes no more drags. Reset restores positions, inertness and the parent
 * collider. Drag start and end go to the assigned callbacks.
 */
using System.Collections.Generic;
using UnityEngine;

public class SplitObject : FGUIInput
{
    public System.Action onDragStart;
    public System.Action onDragEnd;

    public List<Transform> SubObjects = new List<Transform>();
    /// <summary>
    /// Reset looks pieces up here, so every piece must already be in SubObjects when Awake runs.
    /// </summary>
    Dictionary<Transform, Vector3> postions = new Dictionary<Transform, Vector3>();
    public void Awake()
    {
        foreach (var item in SubObjects)
        {
            postions[item] = item.localPosition;
            Collider collider = item.gameObject.GetComponent<Collider>();
            collider.enabled = false;
            Rigidbody rigid = item.gameObject.GetComponent<Rigidbody>();
            rigid.useGravity = false;
        }
    }

    public override void OnDragStart()
    {
        base.OnDragStart();
        if (onDragStart != null)
            onDragStart();
    }

    public override void OnDragEnd()
    {
        base.OnDragEnd();
        SplitInterAction.Instance.state.StateNum = 1;
        if (onDragEnd != null)
            onDragEnd();
    }

    public void OnClick()
    {

    }

    public void Reset()
    {
        gameObject.SetActive(true);
        foreach (var item in SubObjects)
        {
            item.gameObject.SetActive(true);
            item.localPosition = postions[item];
            Collider collider = item.gameObject.GetComponent<Collider>();
            collider.enabled = false;
            Rigidbody rigid = item.gameObject.GetComponent<Rigidbody>();
            rigid.useGravity = false;
        }
        Collider collider1 = gameObject.GetComponent<Collider>();
        collider1.enabled = true;
    }

    public void Split()
    {
        for (int i = 0; i < SubObjects.Count; i++)
        {
            Transform item = SubObjects[i];
            Collider collider = item.gameObject.GetComponent<Collider>();
            collider.enabled = true;
            Rigidbody rigid = item.gameObject.GetComponent<Rigidbody>();
            rigid.useGravity = true;
            // Pieces 0 and 2 get force (0,50,100), and piece 1 gets (0,50,-100).
            rigid.AddForce(new Vector3(0, 50, i % 2 == 0 ? 100 : -100));
        }
        Collider collider1 = gameObject.GetComponent<Collider>();
        collider1.enabled = false;
    }
}
