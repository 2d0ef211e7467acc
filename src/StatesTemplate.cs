/*
 * A generic state machine in which one State object at a time receives Enter, Execute and Exit
 * calls for an owner, plus two GameManager states. ChangeState runs the old state's Exit before
 * the new state's Enter. Execute runs only when the owner calls DoUpdate.
 */
using UnityEngine;


public abstract class State<T>
{
    public abstract void Enter(T owner);

    public abstract void Execute(T owner);

    public abstract void Exit(T owner);
}

public class St_Fps : State<GameManager>
{
    public override void Enter(GameManager owner)
    {
        owner.OnFPSModeEnter();
    }

    public override void Execute(GameManager owner)
    {
        // Outside conversation, the cursor shows only while the face is not in use; in
        // conversation it is hidden; otherwise it is left as it is.
        if (FaceManager.Instance.beingUsed==false &&GameManager.Instance.conversationMode == false)
        {
            GrottoFunctions.MouseCursor.Instance.cursorImage.enabled = true;
        }
        else if(GameManager.Instance.conversationMode == true)
        {
            GrottoFunctions.MouseCursor.Instance.cursorImage.enabled = false;
        }
    }


    public override void Exit(GameManager owner)
    {
        owner.OnFPSModeExits();
    }
}

public class St_Ritual : State<GameManager>
{
    public override void Enter(GameManager owner)
    {
        owner.OnRitualModeEnter();
    }

    public override void Execute(GameManager owner)
    {
        owner.OnRitualModeUpdate();
    }

    public override void Exit(GameManager owner)
    {
        owner.OnRitualModeExit();
    }
}

public class StateMachine<T>
{
    T m_owner;
    State<T> m_currentState;

    /// <summary>
    /// The first state is stored without its Enter being called.
    /// </summary>
    public StateMachine(T owner, State<T> firstState)
    {
        m_owner = owner;
        m_currentState = firstState;
    }

    public void ChangeState(State<T> newState)
    {
        m_currentState.Exit(m_owner);
        m_currentState = newState;
        m_currentState.Enter(m_owner);
    }

    public void DoUpdate()
    {
        m_currentState.Execute(m_owner);
    }

    public bool IsInState(State<T> state)
    {
        // Compares by reference, so callers must pass the same instance the owner holds, such as
        // GameManager.Instance.stStars.
        return m_currentState == state;
    }

    public State<T> CurrentState()
    {
        return m_currentState;
    }
}
