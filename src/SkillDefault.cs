/*
 * Stores a skill flag that Character copies into the Animator's skill parameter.
 */
using UnityEngine;
/// <summary>
/// 技能行为的默认实现
/// </summary>
public class SkillDefault : MonoBehaviour, ICharacterBehaviour.ISkill
{

    public bool Skilling { get; private set; }

    public void Skill(bool Skilling)
    {
        this.Skilling = Skilling;
    }
}
