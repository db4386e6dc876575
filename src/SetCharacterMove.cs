/*
 * Moves the character to target and ends only when the move calls back.
 */
using UnityEngine;

public class SetCharacterMove : FarmActionBase
{
	public Character character;
	public Transform target;
	public override void Play (System.Action end)
	{
		base.Play (end);
		character.move.MoveAs (target, End);
	}
}
