/*
 * Moves the object toward a target Transform each frame, turning and walking forward until it is
 * within StopDistance. MoveTo and MoveBack set Current from Movement.Clone() and start moving.
 * MoveAs also sets Align, so that inside StopDistance the object turns and slides onto the
 * target's rotation and position, then calls the given callback. CurrentSpeed comes from frame
 * displacement and feeds both the Animator, through Character, and the alignment slide.
 */
using System;
using UnityEngine;
[RequireComponent( typeof(Animator))]
/// <summary>
/// 移动行为的默认实现
/// </summary>
public class MoveDefault : MonoBehaviour, ICharacterBehaviour.IMove
{
    /// <summary>
    /// 是否可以移动
    /// </summary>
    public bool CanMove = false;
    /// <summary>
    /// 默认移动参数
    /// </summary>
    [SerializeField]
    public Fish.MovementInfo Movement = new Fish.MovementInfo { speed = 1, rotSpeed = 1, StopDistance = 30 };
    /// <summary>
    /// 运行时移动参数
    /// </summary>
    public Fish.MovementInfo Current = new Fish.MovementInfo();
    public void MoveTo(Transform target)
    {
        Current = Movement.Clone();
        Current.Target = target;
        SpeedRecord = Current.startPos;
        CanMove = true;
        Align = false;

    }
    public Transform backPostion;

    Action Aligned;
    /// <summary>
    /// 移动并动画对齐目标位置
    /// </summary>
    /// <param name="target"></param>
    /// <param name="Aligned"></param>
    public void MoveAs(Transform target, Action Aligned)
    {
        MoveTo(target);
        detla = 0;
        Align = true;
        this.Aligned = Aligned;
    }

    bool Align = false;
    Vector3 SpeedRecord;


        /// <summary>
        /// 回到最后一次待命的位置
        /// </summary>
    public void MoveBack()
    {
        MoveTo(backPostion);
    }

    public float CurrentSpeed { get; protected set; }

    float detla;
    public void Update()
    {
        if (CanMove)
        {
            var distance = Vector3.Distance(Current.Target.position, transform.position);
         
            // Steering runs only while the object is farther than StopDistance. With a
            // non-negative StopDistance, the look direction therefore never becomes a zero vector.
            if (distance > Current.StopDistance)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(Current.Target.position - transform.position, Vector3.up),
                    Time.deltaTime * Current.rotSpeed);
                transform.Translate(transform.forward * Time.deltaTime * Current.speed, Space.World);
            }
            else
            {
                // Without Align, reaching StopDistance just stops steering, and CanMove stays
                // true.
                if (Align)
                {
                    // Unity's Vector3 equality is approximate, so this fires once the Slerp below
                    // has brought the facing close enough to the target's.
                    if (transform.forward == Current.Target.forward)
                    {
                        CanMove = false;
                        if (Aligned != null)
                        {
                            Aligned();
                        }
                    }
                    transform.rotation = Quaternion.Slerp(transform.rotation, Current.Target.rotation,
                    Time.deltaTime * Current.rotSpeed * 2);
                    detla += Time.deltaTime;
                    // The slide rate uses CurrentSpeed as measured on the previous frame.
                    transform.position = Vector3.Lerp(transform.position, Current.Target.position, Time.deltaTime * CurrentSpeed * 0.5f);


                }
            }


        }
        else
        {
            CurrentSpeed = 0;
        }



        // Measured every frame from displacement, whatever moved the object: 0.05 units in a 0.02
        // s frame gives 2.5.
        CurrentSpeed = Vector3.Distance(SpeedRecord, transform.position) / Time.deltaTime;

        SpeedRecord = transform.position;

    }
}
