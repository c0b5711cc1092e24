/*
 * Base class for states run by StateMachine: chgState sets theMachine, then calls OnInit and
 * OnEnter, the machine's Update calls OnUpdate, and OnExit runs when the machine switches away.
 */
using UnityEngine;
using FishStructs;
public abstract class CState
{
    public CState()
    {

    }

    public CState(int stateId)
    {
        id = stateId;
    }

    public int id
    {
        get;
        set;
    }

    public StateMachine theMachine
    {
        get;
        set;
    }

    /// <summary>
    /// Does nothing while theMachine is null, that is before chgState has attached this state.
    /// </summary>
    public void addFunc(System.Enum eventId, StateMachine.OnEventFunc func)
    {
        if (theMachine != null)
            theMachine.addEventFunc(eventId, func);
    }

    public virtual void OnInit()
    {

    }

    public virtual void OnEnter()
    {

    }

    public virtual void OnUpdate()
    {

    }

    public virtual void OnExit()
    {

    }
}
