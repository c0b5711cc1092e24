/*
 * Held-touch state that keeps firing while the finger is down and returns to IDLE on UP or RESUME.
 */
using UnityEngine;

public class ClickStatePress : ClickStateBase
{
    float startTime;
    public ClickStatePress()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        this.addFunc(ShootMgrTools.EVENT.RESUME, onResume);
        this.addFunc(ShootMgrTools.EVENT.UP, onUP);
        startTime = Time.fixedTime;
    }

    void onResume(object para)
    {
        ShootManager.onState(ShootMgrTools.STATE.IDLE);
    }

    void onUP(object para)
    {
        ShootManager.onState(ShootMgrTools.STATE.IDLE);
    }

    public override void OnUpdate()
    {
        // Fires when more than min_interval has passed since _stateTime, and the timer resets only
        // after a successful shot, so a refused shot is retried on the next update. With an
        // interval of 0.2, a last shot at 10.0 and now 10.25, it fires.
        if (Time.fixedTime - this._stateTime > SingletonMonoBehavior<ShootManager>.instance.min_interval)
        {
            if (SingletonMonoBehavior<ShootManager>.instance.onShoot())
                this._stateTime = Time.fixedTime;
        }

    }
}
