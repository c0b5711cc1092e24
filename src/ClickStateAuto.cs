/*
 * Auto-fire state: entering it registers pause, resume and stop handlers, fires one shot and
 * switches AutofireController to Fire. OnUpdate then fires again whenever more than min_interval
 * has passed since the last successful shot, unless paused. A pause caused by reaching
 * MAX_BULLETCOUNT lifts itself once the bullet count drops, while other pauses wait for
 * RESUME_AUTO or STOP_AUTO.
 */
using Protocol;
using UnityEngine;

public class ClickStateAuto : ClickStateBase
{
    bool isPause = false;
    bool isMaxPause = true;

    public ClickStateAuto()
    {

    }

    public override void OnEnter()
    {
        base.OnEnter();

        addFunc(ShootMgrTools.EVENT.PAUSE_AUTO, onPause);       //暂停连发
        addFunc(ShootMgrTools.EVENT.RESUME_AUTO, onResume);     //恢复连发
        addFunc(ShootMgrTools.EVENT.STOP_AUTO, onIdle);          //终止连发

        if (ShootManager.instance.onShoot())
        {
            _stateTime = Time.fixedTime;
        }

        if (AutofireController.instance != null)
            AutofireController.instance.FireButtonStatus = AUTO_FIRE_STATUS.Fire;
    }

    void onPause(object para)
    {
        // Records whether this pause came from the bullet cap, since only that kind is cleared
        // automatically in OnUpdate.
        if (SceneManager.instance.bulletCount >= ShootMgrTools.MAX_BULLETCOUNT)
        {
            isMaxPause = true;
        }
        else
        {
            isMaxPause = false;
        }
        isPause = true;
    }

    void onResume(object para)
    {
        isPause = false;
    }

    void onDown(object para)
    {
        ShootManager.onState(ShootMgrTools.STATE.PRESS);
    }

    void onIdle(object para)
    {
        isPause = false;
        ShootManager.onState(ShootMgrTools.STATE.IDLE);
    }

    public override void OnExit()
    {
        base.OnExit();

        //关闭自动锁定
        if (AutofireController.instance != null)
            AutofireController.instance.FireButtonStatus = AUTO_FIRE_STATUS.Stop;

        isPause = false;
    }

    public override void OnUpdate()
    {
        if (isMaxPause && SceneManager.instance.bulletCount < ShootMgrTools.MAX_BULLETCOUNT)
        {
            NotifyWindow.instance.hideMessage();
            isPause = false;
            isMaxPause = false;
        }

        if (isPause)
            return;

        // Example: with min_interval 0.2 and the last shot at 10.0, a shot is tried from fixedTime
        // 10.21; if onShoot fails, _stateTime is unchanged and the shot is retried on the next
        // update.
        if (Time.fixedTime - _stateTime > ShootManager.instance.min_interval && ShootManager.instance.onShoot())
        {
            _stateTime = Time.fixedTime;
        }
    }
}
