/*
 * Sample state that handles only EVENT1 and EVENT3, so EVENT2 and EVENT4 are ignored while it is
 * current; EVENT3 returns the machine to a new state1.
 */
using UnityEngine;

public class state2 : CState
{

    public state2()
    {

    }

    public override void OnInit()
    {
        theMachine.addEventFunc(EVENT.EVENT1, onEvent1);
        theMachine.addEventFunc(EVENT.EVENT3, onEvent3);
    }

    public override void OnEnter()
    {
        Debug.Log("state2 OnEnter");
    }

    public override void OnUpdate()
    {

    }

    public override void OnExit()
    {
        Debug.Log("state2 OnExit");
    }

    public void onEvent1(object param)
    {
        Debug.Log("state2 onEvent1");
    }

    public void onEvent3(object param)
    {
        Debug.Log("state2 onEvent3");
        // A fresh state1 is created, so its OnInit registers all four handlers again.
        theMachine.chgState(new state1());
    }
}
