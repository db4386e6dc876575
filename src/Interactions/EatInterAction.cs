using Assets.Tools.Script.Caller;
using UnityEngine;

/// <summary>
/// Feeds the character: each time the food is shown within its reach it eats it, and after EatTime
/// seconds the meal counts and OnEat plays (where Check2FinishArFind checks the count).
/// </summary>
public class EatInterAction : InterActionBase
{
    public Character character;
    public Transform food;
    public ActionList OnEat;
    public float EatTime = 2;

    public int EatCount;
    DelayCall eating;

    public override void Init(params object[] param)
    {
        base.Init(param);
        EatCount = 0;
        character.eat.SetEatTarget(food);
    }

    public override void ResetState()
    {
        base.ResetState();
        if (eating)
        {
            eating.Stop();
        }
        character.eat.EndEat();
    }

    public override void update()
    {
        // State 1 while eating, so one shown food is one meal.
        if (state.StateNum == 0 && food.gameObject.activeInHierarchy && character.eat.CanEat)
        {
            state.StateNum = 1;
            character.eat.Eat();
            eating = DelayCall.Call(() =>
            {
                character.eat.EndEat();
                state.StateNum = 0;
                EatCount++;
                if (Player && OnEat)
                {
                    Player.SetCurrent(OnEat, true);
                    Player.Restart(false);
                }
            }, EatTime);
        }
    }
}
