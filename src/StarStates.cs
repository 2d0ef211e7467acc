/*
 * Three GameManager states that forward their enter, update and exit callbacks to GameManager
 * methods; the turn and rest states do no work per frame.
 */
using UnityEngine;



public class St_Stars : State<GameManager>
{
    public override void Enter(GameManager owner)
    {
        owner.OnStarModeEnters();
    }

    public override void Execute(GameManager owner)
    {
        owner.OnStarModeUpdate();
    }

    public override void Exit(GameManager owner)
    {
        owner.OnStarModeExits();
    }
}

public class St_T_Turn : State<GameManager>
{
    public override void Enter(GameManager owner)
    {
        owner.OnTurnBegins();
    }

    /// <summary>
    /// Empty, so this state acts only when it is entered and left.
    /// </summary>
    public override void Execute(GameManager owner)
    {
    }

    public override void Exit(GameManager owner)
    {
        owner.OnTurnEnds();
    }
}

public class St_T_Rest : State<GameManager>
{
    public override void Enter(GameManager owner)
    {
        owner.OnRestBegins();
    }

    public override void Execute(GameManager owner)
    {
    }

    public override void Exit(GameManager owner)
    {
        owner.OnRestEnds();
    }
}
