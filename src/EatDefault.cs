/*
 * Default eating behaviour. When a target is within pickDistance and nothing is being eaten, Eat
 * hides the target and shows EatingItemAgent in its place. EndEat clears the eaten item and hides
 * the agent again.
 */
using UnityEngine;


[RequireComponent(typeof(Animator))]
/// <summary>
/// 进食行为的默认实现
/// </summary>
public class EatDefault : MonoBehaviour, ICharacterBehaviour.IEat
{
    /// <summary>
    /// 数据存储
    /// </summary>
    public Transform EatingItemAgent;
    public Transform target;
    public Transform EatingItem;


    public void Eat()
    {
        if (CanEat)
        {
            EatingItem = target;
            target.gameObject.SetActive(false);
            if (EatingItemAgent)
            {
                EatingItemAgent.gameObject.SetActive(true);
            }
        } 
    }
    public float pickDistance = 2.0f;

    /// <summary>
    /// 是否可以进食
    /// </summary>
    public bool CanEat
    {
        get
        {
            // The distance test is strict: with pickDistance 2, a target 1.5 away passes and one
            // exactly 2 away fails.
            return EatingItem == null && target != null && Vector3.Distance(target.position, transform.position) < pickDistance;
        }
    }

    /// <summary>
    /// 结束进食动画后调用，用于释放正在进食的目标
    /// </summary>
    public void EndEat()
    {
        // The target is kept, so CanEat can become true again for the same target, which is now
        // hidden.
        EatingItem = null;
        if (EatingItemAgent)
        {
            EatingItemAgent.gameObject.SetActive(false);
        }
    }

    public void SetEatTarget(Transform target)
    {
        this.target = target;
    }
}
