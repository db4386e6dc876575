/*
 * Default pick behaviour. Within pickDistance, Pick hides the target and shows pickedItemAgent.
 * Release hides the agent and clears both the picked item and the target.
 */
using UnityEngine;


[RequireComponent(typeof(Animator))]
/// <summary>
/// 拾取行为的默认实现
/// </summary>
public class PickDefault : MonoBehaviour, ICharacterBehaviour.IPick
{
    /// <summary>
    /// 数据存储
    /// </summary>
    public Transform pickedItemAgent;
    public Transform target;
    public Transform pickedItem;


    /// <summary>
    /// pickedItemAgent must be assigned, since Pick and Release use it without a null check.
    /// </summary>
    public void Pick()
    {
        if (CanPick)
        {
            pickedItem = target;
            target.gameObject.SetActive(false);
            pickedItemAgent.gameObject.SetActive(true);
        }
    }
    public float pickDistance = 2.0f;

    /// <summary>
    /// 是否可以拾取
    /// </summary>
    public bool CanPick
    {
        get
        {
            return pickedItem == null && target != null && Vector3.Distance(target.position, transform.position) < pickDistance;
        }
    }

    /// <summary>
    /// 结束拾起动画后调用，用于释放已拾起目标
    /// </summary>
    public void Release()
    {
        pickedItem = null;
        // Because target is cleared, SetPickTarget must be called again before CanPick can be
        // true.
        target = null;
        pickedItemAgent.gameObject.SetActive(false);
    }

    public void SetPickTarget(Transform target)
    {
        this.target = target;
    }
}
