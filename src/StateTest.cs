/*
 * Test MonoBehaviour that drives a StateMachine with itself as context. Start enters state1, and
 * four OnGUI buttons send EVENT1 to EVENT4 to the machine. Which buttons do anything depends on
 * the handlers the current state registered.
 */
using UnityEngine;

public class StateTest : MonoBehaviour
{

    StateMachine statMgr;
    public StateTest()
    {
    }

    void Start()
    {
        statMgr = new StateMachine(this);
        statMgr.chgState(new state1());
    }

    void Update()
    {

    }

    void OnGUI()
    {
        if (GUILayout.Button("event1"))
        {
            statMgr.OnEvent(EVENT.EVENT1);
        }
        if (GUILayout.Button("event2"))
        {
            statMgr.OnEvent(EVENT.EVENT2);
        }
        if (GUILayout.Button("event3"))
        {
            statMgr.OnEvent(EVENT.EVENT3);
        }
        if (GUILayout.Button("event4"))
        {
            statMgr.OnEvent(EVENT.EVENT4);
        }
    }

    public void test()
    {
        Debug.Log("StateTest test");
    }
}
