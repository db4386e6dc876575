/*
 * Drives an Animator from optional behaviour components. Awake fills each empty behaviour
 * reference with a matching component on the same object and records the starting pose. Update
 * then copies each present behaviour's state into Animator parameters every frame. Reset clears
 * those parameters and puts the object back at the recorded pose.
 */
using UnityEngine;






[RequireComponent(typeof(Animator))]
public class Character : MonoBehaviour
{
    /// <summary>
    /// These fields are typed by interface. Any that stay null after Awake leave their Animator
    /// parameters untouched.
    /// </summary>
    public ICharacterBehaviour.IMove move;
    public ICharacterBehaviour.IPick pick;
    public ICharacterBehaviour.IEat eat;
    public ICharacterBehaviour.ISpeek speek;
    public ICharacterBehaviour.ISkill skill;

    public Animator anim;

    Vector3 startPos;
    Quaternion startRot;

    public void Awake()
    {
        if (anim==null)
        {
            anim = GetComponent<Animator>();
        }


        if (move==null)
        {
            move = GetComponent<ICharacterBehaviour.IMove>();
        }
        if (pick == null)
        {
            pick = GetComponent<ICharacterBehaviour.IPick>();
        }
        if (eat == null)
        {
            eat = GetComponent<ICharacterBehaviour.IEat>();
        }
        if (anim == null)
        {
           anim =  GetComponent<Animator>();
        }
        if (speek==null)
        {
            speek = GetComponent<ICharacterBehaviour.ISpeek>();

        }
        if (skill==null)
        {
            skill = GetComponent<ICharacterBehaviour.ISkill>();
        }

        // Captured once here, so Reset returns to the pose at Awake rather than any later
        // position.
        startPos =transform.position;
        startRot = transform.rotation;
    }

    public void Update()
    {
        UpdateAnimState();
    }

    /// <summary>
    /// 同步状态信息到Animotor
    /// 
    /// </summary>
    protected virtual void UpdateAnimState()
    {
        // The Animator controller needs a float parameter named speed and bool parameters canpick,
        // caneat, speek, listen and skill for whichever behaviours are present.
        if (anim)
        {
            if (move != null)
            {
                anim.SetFloat("speed", move.CurrentSpeed);
            }
            if (pick != null)
            {
                anim.SetBool("canpick", pick.CanPick);
            }
            if (eat != null)
            {
                anim.SetBool("caneat", eat.CanEat);
            }
            if (speek != null)
            {
                anim.SetBool("speek", speek.Speeking);
                anim.SetBool("listen", speek.Listening);
            }
            if (skill != null)
            {
                anim.SetBool("skill", skill.Skilling);
            }

        }
    }

 


    /// <summary>
    /// 重置Animator状态
    /// 
    /// </summary>
    public virtual   void Reset()
    {

        // Parameters are cleared only for behaviours that exist, matching the set UpdateAnimState
        // writes. The pose is restored even when there is no Animator.
        if (anim)
        {
            if (move != null)
            {
                anim.SetFloat("speed", 0);
            }
            if (pick != null)
            {
                anim.SetBool("canpick",false);
            }
            if (eat != null)
            {
                anim.SetBool("caneat", false);
            }
            if (speek != null)
            {
                anim.SetBool("speek", false);
                anim.SetBool("listen", false);
            }
            if (skill != null)
            {
                anim.SetBool("skill", false);
            }
        }
        transform.position = startPos;
        transform.rotation = startRot;
    }
}
