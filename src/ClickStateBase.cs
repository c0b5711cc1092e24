/*
 * Common base for click states: OnEnter stamps the entry time and registers STOP and INIT handlers
 * that move ShootManager to STOP or IDLE, then runs CState.OnEnter.
 */
using UnityEngine;

public class ClickStateBase : CState
{
    protected float _stateTime = 0;

    public ClickStateBase()
    {

    }

    public override void OnEnter()
    {
        _stateTime = Time.fixedTime;

        addFunc(ShootMgrTools.EVENT.STOP, onStop);          //停止发炮，状态回到IDLE
        addFunc(ShootMgrTools.EVENT.INIT, onInitEvent); //初始化

        base.OnEnter();
    }

    void onStop(object para)
    {
        ShootManager.onState(ShootMgrTools.STATE.STOP);
    }

    //初始化完成，进入IDLE状态
    void onInitEvent(object para)
    {
        ShootManager.onState(ShootMgrTools.STATE.IDLE);
    }
}
