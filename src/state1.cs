/*
 * Sample state that registers handlers for all four EVENT values in OnInit and logs on enter, on
 * exit and on each event. On EVENT4 it switches the machine to a new state2.
 */
using UnityEngine;

public class state1 : CState
{
    public state1()
    {

    }

    public override void OnInit()
    {
        theMachine.addEventFunc(EVENT.EVENT1, onEvent1);
        theMachine.addEventFunc(EVENT.EVENT2, onEvent2);
        theMachine.addEventFunc(EVENT.EVENT3, onEvent3);
        theMachine.addEventFunc(EVENT.EVENT4, onEvent4);
    }

    public override void OnEnter()
    {
        Debug.Log("state1 OnEnter");
    }

    public override void OnUpdate()
    {

    }

    public override void OnExit()
    {
        Debug.Log("state1 OnExit");
    }

    public void onEvent1(object param)
    {
        Debug.Log("state1 onEvent1");
    }

    public void onEvent2(object param)
    {
        Debug.Log("state1 onEvent2");
    }

    public void onEvent3(object param)
    {
        Debug.Log("state1 onEvent3");
    }

    public void onEvent4(object param)
    {
        Debug.Log("state1 onEvent4");
        // Runs inside StateMachine.OnEvent; chgState clears the handler table and calls this
        // state's OnExit before state2 registers EVENT1 and EVENT3.
        theMachine.chgState(new state2());
    }

}
