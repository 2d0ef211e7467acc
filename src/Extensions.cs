/*
 * Checks an event condition by reading its stat from StarsManager and comparing it with the
 * condition's value. Also holds StEmpty, a do-nothing state that the GameManager machines start
 * in.
 */
using UnityEngine;

public static class Extensions 
{
   
    public static bool EvaluateCondition(this EventCondition c)
    {
        STATS target = c.stat;
        int value = StarsManager.Instance.GetStat(target);

        // ALWAYS passes whatever the stat is, and any unlisted operator fails. For example, a stat
        // of 3 with LESS_THAN 5 passes.
        switch (c.comparer)
        {
            case BOOL_OPERATOR.ALWAYS:
                return true;
            case BOOL_OPERATOR.LESS_THAN:
                return value < c.value;

            case BOOL_OPERATOR.EQUAL_TO:
                return value == c.value;
            case BOOL_OPERATOR.MORE_THAN:
                return value > c.value;
            case BOOL_OPERATOR.LESS_OR_EQUAL_TO:
                return value <= c.value;
            case BOOL_OPERATOR.MORE_OR_EQUAL_TO:
                return value >= c.value;
            default:
                return false;
        }

    }
}

public class StEmpty : State<GameManager>
{
    public override void Enter(GameManager owner)
    {
    }

    public override void Execute(GameManager owner)
    {
    }

    public override void Exit(GameManager owner)
    {
    }
}
