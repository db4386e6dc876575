/*
 * Groups the behaviour contracts that Character looks up and reads. Each interface pairs commands
 * with a read-only state that Character copies into the Animator. The outer class only serves as a
 * container for the nested interfaces.
 */
using System;
using UnityEngine;


public class ICharacterBehaviour
{

    public interface IEat
    {
        void Eat();
        void SetEatTarget(Transform target);
        bool CanEat { get; }
        void EndEat();
    }

    public interface IMove
    {
        void MoveTo(Transform target);
        /// <summary>
        /// MoveDefault invokes the callback once the mover faces the same way as the target.
        /// </summary>
        void MoveAs(Transform target, Action Aligned);
        void MoveBack();

        float CurrentSpeed { get; }
    }
    public interface IPick
    {
        void Pick();
        void SetPickTarget(Transform target);
        bool CanPick { get; }
        void Release();
    }

    public interface ISkill
    {
        void Skill(bool Skilling);
        bool Skilling { get; }
    }



    public interface ISpeek
    {
        void Speek(bool speeking);
        bool Speeking { get; }

        void Listen(bool listening);
        bool Listening { get; }
    }

}
