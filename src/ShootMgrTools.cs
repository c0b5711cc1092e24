/*
 * Shared shooting rules and tuning values: the limits ShootManager uses, the state and event
 * codes, the bullet-cap and coin checks made before each shot, and a cache that maps each STATE to
 * a single state object.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShootMgrTools
{
    public static float MIN_INTERVAL = 0.2f;
    public static uint MAX_IDLETIME = 60;
    public static uint MAX_WARNTIME = 60;
    public static float AUTOSHOOT_TIME = 4.0f;
    public static int MAX_BULLETCOUNT = 50;


    public enum STATE
    {
        STOP = 1,
        PAUSE,
        PRESS,
        IDLE,
        AUTO
    }

    public enum EVENT
    {
        STOP = 1,
        INIT,
        PAUSE,
        RESUME,
        DOWN,
        PRESS,
        UPDATE,
        UP,
        CHGGUN,
        START_AUTO,
        STOP_AUTO,
        PAUSE_AUTO,
        RESUME_AUTO,

    }

    static Dictionary<STATE, ClickStateBase> _stateList = new Dictionary<STATE, ClickStateBase>();

    public static bool canShoot()
    {
        // At the 50-bullet cap it also sends PAUSE_AUTO with true and shows a message.
        if (Singleton<SceneManager>.instance.bulletCount>= MAX_BULLETCOUNT)
        {
            ShootManager.onEvent(ShootMgrTools.EVENT.PAUSE_AUTO, true);
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130217), 1, null, false);
            return false;
        }
        return true;
    }

    public static bool haveCoin()
    {
        if (!Singleton<SceneManager>.instance.isBulletEnough())
        {
            // Running out of bullets always blocks the shot. Alms are requested only when roomFlag
            // isn't 1 and changeGun returns false.
            if (Singleton<SceneManager>.instance.roomData.roomFlag != 1 && !GameWindow.Instance.changeGun())
            {
                Singleton<DonateManager>.instance.reqAlmsnRequest();
            }
            return false;
        }
        return true;

    }

    public static ClickStateBase getState(STATE state)
    {
        ClickStateBase stateParam;

        // States are created once and reused, so their fields carry over between entries. STOP
        // uses a bare ClickStateBase, and an unknown value returns null without being cached.
        if (!_stateList.TryGetValue(state, out stateParam))
        {
            if (state == STATE.AUTO)
                stateParam = new ClickStateAuto();
            else if (state == STATE.IDLE)
                stateParam = new ClickStateIdle();
            else if (state == STATE.PAUSE)
                stateParam = new ClickStatePause();
            else if (state == STATE.PRESS)
                stateParam = new ClickStatePress();
            else if (state == STATE.STOP)
                stateParam = new ClickStateBase();
            else
                return null;
            stateParam.id = (int)state;
            _stateList[state] = stateParam;
        }
        else
        {
            stateParam = _stateList[state];
        }
        return stateParam;
    }


}
