/*
 * Paused shooting state that ignores all input except RESUME, which returns to IDLE.
 */
using UnityEngine;

public class ClickStatePause : ClickStateBase
{
    public ClickStatePause()
    {
    }

    public override void OnEnter()
    {
        this.addFunc(ShootMgrTools.EVENT.RESUME, onResume);
        base.OnEnter();
    }

    void onResume(object para)
    {
        ShootManager.onState(ShootMgrTools.STATE.IDLE);
    }
}
