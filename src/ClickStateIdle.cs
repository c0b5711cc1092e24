/*
 * Resting shooting state. Entering it returns the joystick to idle and stops auto-fire, and from
 * here a pause, a touch-down or an auto-fire start moves the state machine to PAUSE, PRESS or
 * AUTO.
 */
using UnityEngine;

public class ClickStateIdle : ClickStateBase
{
    public ClickStateIdle()
    {
    }

    public override void OnEnter()
    {
        base.OnEnter();
        if (SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick != null)
            SingletonMonoBehavior<ShootManager>.instance.inputMgr.curJoystick.setIdle();
        this.addFunc(ShootMgrTools.EVENT.PAUSE, onPause);
        this.addFunc(ShootMgrTools.EVENT.DOWN, onDown);
        this.addFunc(ShootMgrTools.EVENT.START_AUTO, onAuto);

        if (AutofireController.instance != null)
            AutofireController.instance.FireButtonStatus = AUTO_FIRE_STATUS.Stop;

    }

    void onPause(object para)
    {
        ShootManager.onState(ShootMgrTools.STATE.PAUSE);
    }

    /// <summary>
    /// Fires one shot at touch-down before switching to PRESS, so a quick tap still shoots even if
    /// it is released before PRESS repeats.
    /// </summary>
    void onDown(object para)
    {
        SingletonMonoBehavior<ShootManager>.instance.onShoot();
        ShootManager.onState(ShootMgrTools.STATE.PRESS);
    }

    void onAuto(object para)
    {
        ShootManager.onState(ShootMgrTools.STATE.AUTO);
    }
}
