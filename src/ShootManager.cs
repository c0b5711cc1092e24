/*
 * Central shooting controller. Input scripts call the static onState and onEvent, which drive a
 * StateMachine of click states stepped in FixedUpdate. Those states call onShoot, which checks the
 * gun, the rate limit, the bullet cap and coins before firing. Enabling the component turns on
 * multi-touch and enters IDLE, and disabling reverses both and enters STOP. Update, gated by
 * isEnable, runs the idle warning and the heartbeat, and falls back to IDLE when the connection is
 * delayed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ShootManager : SingletonMonoBehavior<ShootManager>
{
    StateMachine _stateMachine;
    float _lastShootTime = 0.0f;
    bool bInit;
    public bool isEnable;
    Gun _theGun;
    public CInputManager inputMgr = new CInputManager();

    public float min_interval { get; set; }

    protected override void Init()
    {
        inputMgr.readConfig();
        _stateMachine = new StateMachine(this);
    }

    public Gun mainGun
    {
        get
        {
            return _theGun;
        }
    }

    void Start()
    {
        bInit = true;
    }

    public static void onState(ShootMgrTools.STATE state)
    {
        ClickStateBase stateParam = ShootMgrTools.getState(state);
        if (stateParam == null)
            return;
        SingletonMonoBehavior<ShootManager>.instance._stateMachine.chgState(stateParam);
    }

    /// <summary>
    /// Returns quietly when no instance exists; CHGGUN reloads the gun before the state machine
    /// sees the event.
    /// </summary>
    public static void onEvent(ShootMgrTools.EVENT type, object param = null)
    {
        if (SingletonMonoBehavior<ShootManager>.instance == null)
            return;

        if (type == ShootMgrTools.EVENT.CHGGUN)
            SingletonMonoBehavior<ShootManager>.instance.chgGun();

        SingletonMonoBehavior<ShootManager>.instance._stateMachine.OnEvent(type, param);
    }

    void OnDisable()
    {
        Input.multiTouchEnabled = false;
        Singleton<ClientHeartBeat>.instance.showDelayWarn = false;
        onState(ShootMgrTools.STATE.STOP);
    }

    void OnEnable()
    {
        Input.multiTouchEnabled = true;
        Singleton<ClientHeartBeat>.instance.showDelayWarn = true;
        _lastShootTime = Time.fixedTime;
        onState(ShootMgrTools.STATE.IDLE);
    }

    bool canShoot()
    {
        if (_theGun == null)
            return false;

        if (!ShootMgrTools.canShoot())
            return false;

        // A zero _lastShootTime skips the interval check entirely. A zero min_interval falls back
        // to MIN_INTERVAL.
        if (_lastShootTime == 0)
            return true;

        if (min_interval == 0)
            min_interval = ShootMgrTools.MIN_INTERVAL;

        if (Time.fixedTime - _lastShootTime < min_interval)
            return false;

        return true;
    }

    public void chgGun()
    {
        _theGun = FireMgr.Instance.GetMyGun();

        if (_theGun == null)
            return;

        GunData data = Singleton<DataManager>.instance.getGun(_theGun.gunID);
        if (data != null)
        {
            // Gun data gives the interval in milliseconds, so 300 becomes 0.3 s. Without data it
            // is set to 0, which canShoot replaces with the default.
            min_interval = data.minInterval * 0.001f;
        }
        else
        {
            min_interval = 0.0f;
        }

    }

    public void FixedUpdate()
    {
        _stateMachine.Update();
    }



    public void Update()
    {
        if(!isEnable)
            return;
        
        onWarn();

        Singleton<ClientHeartBeat>.instance.Update();
        if (Singleton<ClientHeartBeat>.instance.isDelay)
            onState(ShootMgrTools.STATE.IDLE);
    }

    public void onWarn()
    {
        // Shows the countdown once more than MAX_IDLETIME seconds pass without a shot; onShoot
        // hides it again.
        if (Time.fixedTime - _lastShootTime > ShootMgrTools.MAX_IDLETIME)
        {
            GameWindow.Instance.CountDown(true);
        }
    }

    public bool onShoot()
    {
        if ( _theGun == null)
            chgGun();

        if (!canShoot())
            return false;

        if (!ShootMgrTools.haveCoin())
        {
            onState(ShootMgrTools.STATE.IDLE);
            return false;
        }
        GameWindow.Instance.CountDown(false);
        _theGun.MainShoot();
        _lastShootTime = Time.fixedTime;
        return true;
    }

}
