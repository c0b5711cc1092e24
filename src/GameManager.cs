/*
 * Boots the client and runs its game-server session as a singleton MonoBehaviour: Awake sets
 * platform options and attaches service components, and Start either downloads and instantiates
 * asset bundles (DynUpdate scene) or goes straight to _init. _init registers the connection events
 * and server message handlers, then starts _connectGameServer, which retries with another server
 * every 10 seconds until a connect event arrives. On connect, onLogin sends the authorize request
 * and arms a 15-second timeout. Authorize errors, server close-client codes and disconnects all
 * stop those two coroutines and route through _relogin, a prompt, or Application.Quit. The flags
 * haveLogind, autoLogin and serverDiscon are shared by these handlers, and the coroutines are
 * started by name so StopCoroutine(string) can cancel them from any handler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using FishStructs;
using I2.Loc;

/// <summary>
/// 游戏管理.
/// </summary>
[System.Serializable]
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Codes carried in the close-client response; _recCloseClient compares error_code with these
    /// cast to int, and the codes with no case there (1000, 1006, 1007) fall to its default branch.
    /// </summary>
    private enum DisConnectType
    {
        CHANGE_ACCOUNT = 1000,
        ACCOUNT_HAS_BEEN_BINDED = 1001,
        WRONG_ACCOUNT_PASSWD = 1002,
        ACCOUNT_NOT_FOUND = 1003,
        OTHER_PALCE_LOGIN = 1004,
        VERSION_MISMATCH = 1005,
        ILLEGAL_SOURCE = 1006,
        ILLEGAL_PROTOCOL = 1007,
    };

    #region Delegate&Variables
    public delegate void SvrDisconnectDelegate();

    /// <summary>
    /// Protocol id used for the heartbeat reply in _onHeart and unregistered from MessageManager in
    /// onDisconnect.
    /// </summary>
    private  const int MSG_HEART = 3;

    public bool anzhiSwitch = true;
    private string uin = "0";
    public string psw = string.Empty;
    public string account = string.Empty;
    public string device_id = string.Empty;

    public bool autoLogin = true;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it is null before Awake and after the object is
    /// destroyed.
    /// </summary>
    public static GameManager instance = null;

    [SerializeField]
    public Font font = null;

    [HideInInspector]
    public int loginType = (int)LoginPanel.LOGIN_TYPE.AUTO;

    [HideInInspector]
    public bool isTorist = false;

    [HideInInspector]
    public GameObject goUIRoot = null;
    [HideInInspector]
    public GameObject goGameBackground = null;
    [HideInInspector]
    public GameObject goGameScene = null;

    /// <summary>
    /// Cached text of txt, read once by FixBrokenWord and reused on later calls.
    /// </summary>
    private string chineseTxt;
    public TextAsset txt;

    private string userId = "1048685";
    private string token = string.Empty;
    private string sex = "0";
    private string gameTicket = "GAME_TICKET_PLACEHOLDER";
    private string nickName = "玩家123456";
    private string headImage = string.Empty;
    private string extra = string.Empty;
    #endregion

    public static Dictionary<int, int> flagList = new Dictionary<int, int>();
    public bool isPower = false;
    public bool isGetBullet = false;
    public bool isGetControlFlag = false;
    /// <summary>
    /// Counts login timeouts; only _loginTimeout changes it.
    /// </summary>
    private int loginFailCount = 0;
    /// <summary>
    /// Checked by onLogin to avoid sending a second authorize request; cleared on each connect
    /// attempt, disconnect, authorize error and close-client message.
    /// </summary>
    public bool haveLogind = false;
    /// <summary>
    /// Set true when the server refused or closed the session, so onDisconnect skips its own
    /// reconnect prompt; reset to false by Awake and by each connect attempt.
    /// </summary>
    public bool serverDiscon {get; set;}
    public bool showDiscon { get; set; }

    /// <summary>
    /// 设置用户信息,登录游戏前提
    /// </summary>
    /// <param name="uid">用户Id.</param>
    /// <param name="token">Token.</param>
    /// <param name="stones">Stones.</param>
    public void SetUserInfo(string uid, string _token, string stones = "")
    {
        // userId must hold an integer, because Login calls int.Parse on it.
        userId = uid;
        token = _token;

        // A null or empty stones value leaves the stored count unchanged; other text goes through
        // Convert.ToUInt32, which throws on non-numeric input or values beyond the uint range.
        if (!string.IsNullOrEmpty(stones))
        {
            Global.userInfo.stones = System.Convert.ToUInt32(stones);
        }
    }

    void Awake()
    {
        autoLogin = true;
        instance = this;
        Global.channel = CConfigManage.getString("CHANNEL", string.Empty);
        // Mobile players keep the screen awake and cap rendering at 30 frames per second; other
        // platforms keep Unity's defaults.
        if (Application.platform == RuntimePlatform.Android 
            || Application.platform == RuntimePlatform.WP8Player
            || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            Application.targetFrameRate = 30;
        }

        DataCenter data = DataCenter.instance;
        LanguageMgr.instance.setReturnType(LanguageMgr.RETURN_TYPE.VALUE);
        Global.product = CConfigManage.getInt("PRODUCT", 0);
        // These services are attached at runtime to this object, so they share its lifetime and
        // exist before Start runs.
        gameObject.AddComponent<AudioListener>();
        gameObject.AddComponent<NewPayManager>();
        gameObject.AddComponent<PassWdGetManager>();
        gameObject.AddComponent<ShareManage>();
		gameObject.AddComponent<RechargeManager>();
        gameObject.AddComponent<JoyManager>();

        int count = 0;
        if (count == 1)
        {
            Global.isSimulator = false;
            DebugProcess.addLog(LanguageMgr.getValue(130262));
        }
        else
        {
            Global.isSimulator = true;
            DebugProcess.addLog(LanguageMgr.getValue(130263));
        }
        serverDiscon = false;
        showDiscon = false;
        string step = "A001";
        string extra = Global.verCode.ToString();
        string ver = string.Empty;
        // Operation steps reported in this class: A001 here, A002 and A003 during asset loading,
        // C001 at login, E002 on each disconnect or server-side failure.
        UserOperator.sendOparation(step, ver);

        CGetIP.instance.connect();
    }

    /// <summary>
    /// Undoes the registrations made in _init (three events, four message ids) and drops the
    /// game-server connection.
    /// </summary>
    void OnDestroy()
    {
        instance = null;
        EventSystem.unregEvent((int)GlobalEvent.EVENT_ID.CONNECT_SUCCESS, _onConnect);
        EventSystem.unregEvent((int)GlobalEvent.EVENT_ID.CONNECT_FAILED, _onConnectFailed);
        EventSystem.unregEvent((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, _onDisconnect);

        MessageManager.unregister((int)ProtoCode.RALRANOR_AUTHORIZE_RESP);
        MessageManager.unregister((int)ProtoCode.CLOSE_CLIENT_ERROR_RESP);
        MessageManager.unregister((int)ProtoCode.CLIENT_CONTROL_RESP);
        MessageManager.unregister((int)ProtoCode.FUNCTION_RESPONE);

        NetManager.Instance.DisConnect(SEVER_TYPE.GAME_SERVER);
        SoundProcess.instance.Release();
        if (null != DataManager.instance)
        {
            DataManager.instance.CleanRoomList();
        }
    }

    // Use this for initialization
    IEnumerator Start()
    {
        // Glyphs are requested before any UI is shown.
        FixBrokenWord();
        // In DynUpdate the bundles must be loaded first, and _initAssets calls _init at its end;
        // Start waits for that whole coroutine before showing the hall background.
        if (Application.loadedLevelName == "DynUpdate")
        {
            yield return StartCoroutine(_initAssets());
        }
        else
        {
            _init();
        }
        
        HallController.Instance.bg.gameObject.SetActive(true);
    }

    void IOScheckVerison()
    {

    }

    public void OnApplicationQuit()
    {
        // Sends the logout without waiting for any reply.
        LogoutRequest req = new LogoutRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _init()
    {
        // Tag lookups return null when no object in the loaded scene carries the tag.
        goGameBackground = GameObject.FindGameObjectWithTag("GameBackground");
        goGameScene = GameObject.FindGameObjectWithTag("GameScene");

        Debug.LogError("goGameScenegoGameScenegoGameScenegoGameScenegoGameScenegoGameScenegoGameScene");
        Debug.LogError(goGameScene);

        HallController.Instance.Show(true);
        GameController.Instance.Show(false);
        SoundProcess.instance.PlaySound("BGM1", true);

        // Handlers are registered before any connection is started below, so the first connect
        // event has a receiver.
        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_SUCCESS, _onConnect);
        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_FAILED, _onConnectFailed);
        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, _onDisconnect);

        MessageManager.register((int)ProtoCode.RALRANOR_AUTHORIZE_RESP, _recProtoAuthorizeResult);
		MessageManager.register((int)ProtoCode.CLOSE_CLIENT_ERROR_RESP, _recCloseClient);
        MessageManager.register((int)ProtoCode.CLIENT_CONTROL_RESP, _onControlFlag);
        MessageManager.register((int)ProtoCode.FUNCTION_RESPONE, _newControlFlag);

        InitModules();

        // When _init is reached from _initAssets in the DynUpdate scene, no connection is started
        // here.
        if (Application.loadedLevelName != "DynUpdate")
        {
            startConnectCoroutine();
        }
    }

    void InitModules()
    {
        // Only reads each manager's instance; the locals are not used further, so the accesses
        // themselves are the point.
        HallManager hm = HallManager.instance;
        BulletinManager bm = BulletinManager.instance;
        BroadcastManager bcm = BroadcastManager.instance;
        MailManager mm = MailManager.instance;
        CheckInManager cim = CheckInManager.instance;
    }

    void _onControlFlag(int id, byte[] buff)
    {
        // The bytes are parsed into fields; updateControl is stored under AutoUpdate for later
        // reads.
        ClientControlRespone control = new ClientControlRespone(buff);
        PlayerPrefs.SetInt("AutoUpdate", (int)control.updateControl);
        // control1 is a bit mask: 0x10 sets SwitchAnzhi and 0x20 sets SwitchMiGu, e.g. 0x30 gives
        // 1 and 1, 0x10 gives 1 and 0.
        Global.SwitchAnzhi = (0x10 & control.control1) == 0x10 ? 1 : 0;
        Global.SwitchMiGu = (0x20 & control.control1) == 0x20 ? 1 : 0;
        Global.shareable = control.control2;
        // Only the value 1 sends the share user request; the value is stored under ShowShare
        // either way before the UI refresh.
        if (Global.shareable == 1)
        {
            ShareManage.instance.sendShareUser();
        }
        QWDebug.Log(LanguageMgr.getValue(130264) + control.control2);
        PlayerPrefs.SetInt("ShowShare", (int)Global.shareable);
        refreshUI();
    }
    void _newControlFlag(int id, byte[] buff)
    {
        FunctionLimitRespone frName = new FunctionLimitRespone(buff);
        // Status 1 shows items and any other value hides them; the stored value lets
        // getNewControlFlag answer later, defaulting to 0 (hidden) before any response has
        // arrived.
        Global.isShowItem = frName.status == 1 ? true : false;
        PlayerPrefs.SetInt("isItemShow", frName.status);
        HallWindow.Instance.controlShow();
    }
    public bool getNewControlFlag()
    {
        return PlayerPrefs.GetInt("isItemShow", 0) == 1 ? true : false;
    }
    public void refreshUI()
    {
        HallWindow.Instance.showAward();
        HallWindow.Instance.controlShow();
        FishJoy.instance.refreshUI();
    }

    public void startConnectCoroutine()
    {
        // Started by name so the StopCoroutine("_connectGameServer") calls in the handlers can
        // cancel it; each call adds another running instance.
        StartCoroutine("_connectGameServer");
    }

    public void setLoginAccount(string account, string psw)
    {
        this.account = account;
        this.psw = psw;
    }

    /// <summary>
    /// Drops any current game connection, connects to the configured server and port, then waits 10
    /// seconds. If onLogin or a disconnect or error handler stops it in that time, nothing more
    /// happens; otherwise it reports the failure, switches to another server with changeServer, and
    /// on confirmation starts itself again, so each cycle tries the next server.
    /// </summary>
    IEnumerator _connectGameServer()
    {
        haveLogind = false;
        QWDebug.Log("_connectGameServer");
        serverDiscon = false;
        NetManager.Instance.DisConnect(SEVER_TYPE.GAME_SERVER);
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130265));
        NetManager.Instance.connect(CSeverConfig.instance.getGameServer(), CSeverConfig.getServerPort("GAME_PORTS", Global.gamePortList), SEVER_TYPE.GAME_SERVER, false);
        UserOperator.connectGameServer();
        yield return new WaitForSeconds(10f);
        UserOperator.connnetGameServerFaild();
        CSeverConfig.instance.changeServer();
		NotifyWindow.instance.showMessage(LanguageMgr.getValue(130268), 1, () =>
		{
			StartCoroutine("_connectGameServer");
		});
    }

    void OnDisable()
    {
    }

	/// <summary>
	/// The Mi pay channel and the listed channels use the SDK user id; all others use Unity's
	/// device identifier. onLogin uses the result as the default password.
	/// </summary>
	private string getDeviveId()
	{
		string deviceId = string.Empty;
		if (NewPayManager.instance.thisChannel == NewPayManager.PayChannel.PAY_MI)
		{
			deviceId = NewPayManager.instance.sdkUserid;
		}
		else if (Global.channel == "migu" || Global.channel == "anzhi" || Global.channel == "baidu_golden_oppo" || Global.channel == "cr_huawei_gc")
        {
			deviceId = NewPayManager.instance.sdkUserid;
		}
		else
		{
			deviceId = SystemInfo.deviceUniqueIdentifier;
		}
		return deviceId;
	}

	/// <summary>
	/// 用户登录
	/// </summary>
    private void Login()
    {
        // Built from the userId and token given to SetUserInfo; the reply is handled by
        // _recProtoAuthorizeResult, registered in _init.
        protoRalranorAuthorizeReq req = new protoRalranorAuthorizeReq();
        req.userId = int.Parse(userId);
        req.reserve = token;
        req.channel = Global.channel;
        req.account = userId;
        req.source = (uint)Global.source;
        req.version = (uint)Global.verCode;
        req.device_id = userId;
        req.extra = string.Empty;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        DebugProcess.addLog("开始登录");
    }

    void _onConnect(int id, System.Object parm)
    {
        // Only game-server connections are handled; other server types and a missing info return
        // at once.
        NetWork.servInfo info = parm as NetWork.servInfo;
        if (null == info) return;
        if (info.nType != SEVER_TYPE.GAME_SERVER)
            return;
		HallController.Instance.bg.gameObject.SetActive(true);
		QWDebug.Log("_onConnect SUCC");
        // While the password-recovery window is active, the new connection carries a verify
        // request (type 1) or a reset request instead of a login.
        if (!PassWdGetWindow.instance.isGetPwd)
        {
            onLogin(); 
        }
        else
        {
            if (PassWdGetManager.instance.type == 1)
            {
                PassWdGetManager.instance.reqVerify();
            }
            else
            {
                PassWdGetManager.instance.reqReset();
            }
        }
        // Runs after either branch.
        CSeverConfig.instance.initRechargeServer();
    }

    void _onHeart(int id, byte[] buff)
    {
        // The reply is a bare message header carrying the heartbeat protocol id.
        MsgHead reply = new MsgHead();
        reply.protocol_id = MSG_HEART;
        NetManager.Instance.sendMessage(reply, SEVER_TYPE.GAME_SERVER);
    }
    

    private void onLogin()
	{
        // Repeated connect events after a login return here without sending another request.
        if (haveLogind)
        {
            return;
        }
        // The connection succeeded, so the 10-second retry loop is stopped.
        StopCoroutine("_connectGameServer");

		string step = "C001";
		string extra = string.Empty;
		string ver = Global.version.ToString();
		UserOperator.sendOparation(step, extra);
        
        device_id = getDeviveId();

        PassWdGetWindow.instance.show(false);
		QWDebug.Log(LanguageMgr.getValue(130270));
        // Only an automatic login with no account set reads saved credentials: a stored Account
        // comes back with its Passwd, defaulting to the device id; with none the player is a
        // tourist whose password is the device id. An account given through setLoginAccount skips
        // this block.
        if (autoLogin && string.IsNullOrEmpty(account))
        {
			if (PlayerPrefs.HasKey("Account"))
			{
				account = PlayerPrefs.GetString("Account");
				psw = PlayerPrefs.GetString("Passwd", device_id);
                isTorist = false;
            }
			else
			{
                isTorist = true;
				psw = device_id;
            }
        }
		Login();
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130272));

        // The timeout is armed for every login type except ANZHI; stopLoginTimeout cancels it on
        // disconnect, authorize error, close-client and relogin.
        if (loginType != (int)LoginPanel.LOGIN_TYPE.ANZHI)
        {
            StartCoroutine("_loginTimeout");
        }
        QWDebug.Log("***** _onConnect GameServer ***** " + SystemInfo.deviceUniqueIdentifier);
    }

    void _onDisconnect(int id, System.Object parm)
    {
        // The logout broadcast and flag reset happen before the server-type filter below; only a
        // game-server disconnect continues to onDisconnect.
        if (haveLogind)
        {
            EventSystem.sendEvent((int)AllEvent.LogOut,null,0);
            haveLogind = false;
            autoLogin = true;
        }
        NetWork.servInfo info = parm as NetWork.servInfo;
        if (null == info) return;
        if (info.nType != SEVER_TYPE.GAME_SERVER)
            return;
        NewerGuide.instance.hide();
        onDisconnect();
    }

    /// <summary>
    /// Resets game state, unregisters the heartbeat, stops the connect and timeout coroutines and
    /// returns to the hall state. A reconnect prompt is shown only when serverDiscon is false,
    /// because the error handlers that set it show their own prompts.
    /// </summary>
    public void onDisconnect()
    {
        haveLogind = false;
        SceneManager.instance.IsInGame = false;
        MessageManager.unregister(MSG_HEART);
        StopCoroutine("_connectGameServer");

        stopLoginTimeout();

		string step = "E002";
		string extra = string.Empty;
		string ver = Global.version.ToString();
		UserOperator.sendOparation(step, extra);
        
        MainApp.Instance.SetGameState(1);
        GameController.Instance.Show(false);
        SceneManager.instance.leaveScene();
        StopCoroutine("_connectGameServer");
        QWDebug.Log("_onDisconnect ");
        if (!serverDiscon)
        {
            DebugProcess.addLog("onDisconnect _relogin");
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130273), 1, _relogin);
            ShootManager.onEvent(ShootMgrTools.EVENT.STOP, null);
        }
    }

    void _onConnectFailed(int id, System.Object parm)
    {

    }

    /// <summary>
    /// Login timeout: after 15 seconds without being stopped, the first failure offers a reconnect
    /// and counts it; every later failure sends an exception report and quits the application when
    /// the prompt is confirmed. loginFailCount is never reset here, so a second timeout at any
    /// point in the session ends the app.
    /// </summary>
    IEnumerator _loginTimeout()
    {
        yield return new WaitForSeconds(15f);
        DebugProcess.addLog("Login Time Out");
        SceneManager.instance.IsInGame = false;
        // The first timeout offers a reconnect; the counter then routes every later timeout to the
        // else branch.
        if (loginFailCount == 0)
        {
            QWDebug.LogWarning(string.Format(LanguageMgr.getValue(130275), Global.userInfo.uin, SystemInfo.deviceUniqueIdentifier));
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130277), 1, () =>
			{
                startConnectCoroutine();
            });
            loginFailCount++;
        }
        else
        {
            LogManager.instance.sendExceptionMail("Login Fail");
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130277), 1, () =>
			{
                Application.Quit();
            });
        }
    }

    public void stopLoginTimeout()
    {
        // Stopping by name does nothing when the coroutine is not running.
        StopCoroutine("_loginTimeout");
    }

    void _recProtoAuthorizeResult(int id, byte[] buff)
    {
        // autoLogin is cleared first, so the branches below and any _relogin they trigger take the
        // manual-login path.
        autoLogin = false;
        protoAuthorizeResp response = new protoAuthorizeResp(buff);
        SceneManager.instance.IsInGame = false;
        MainApp.Instance.SetGameState(1);
        DebugProcess.addError("Error Code: " + response.errcode);
        // An errcode of 0 leaves everything as it is; each nonzero code stops both coroutines and
        // sets serverDiscon before choosing its prompt.
        if (response.errcode != 0)
        {
            NotifyWindow.instance.hideMessage();
            DebugProcess.addLog("_recProtoAuthorizeResult _relogin");
            haveLogind = false;
            serverDiscon = true;
            StopCoroutine("_connectGameServer");
            stopLoginTimeout();
            // The maxupdate key is removed here and written back as 1 only by the version-error
            // branch just before quitting.
            PlayerPrefs.DeleteKey("maxupdate");
 
            string step = "E002";
            string extra = string.Empty;
            string ver = Global.version.ToString();
            UserOperator.sendOparation(step, extra);
            
            switch ((ErrorCode)response.errcode)
            {
                // An IP ban shows no prompt and starts no relogin.
                case ErrorCode.errIpForbid:
                    break;
                case ErrorCode.errVersion:
				    NotifyWindow.instance.showMessage(LanguageMgr.getValue(130278), 1, () =>
				    {
					    PlayerPrefs.SetInt("maxupdate", 1);
					    Application.Quit();
				    });
                    break;
                // Saved credentials are deleted so the next automatic login falls back to a
                // tourist login.
                case ErrorCode.errAccountFault:
                    PlayerPrefs.DeleteKey("Account");
                    PlayerPrefs.DeleteKey("Passwd");
                    if (!autoLogin)
                    {
                        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130279), 1, _relogin);
                    }
                    else
                    {
                        _relogin();
                    }
                    break;
                case ErrorCode.errDupLogin:
                    NotifyWindow.instance.showMessage(LanguageMgr.getValue(130280), 1, _relogin);
                    break;
                case ErrorCode.errAccountNotExist:
                    NotifyWindow.instance.showMessage(LanguageMgr.getValue(130281), 1, _relogin);
                    break;
                case ErrorCode.errFetchCoinFailure:
                case ErrorCode.errItemOff:
                default:
                    // Any other code, including the two named just above, shows the generic
                    // message with the numeric code appended.
                    NotifyWindow.instance.showMessage(LanguageMgr.getValue(130282) + response.errcode, 1, _relogin); break;
            }
        }
        else
        {
        }
    }

    void _recCloseClient(int id, byte[] buff)
    {
        // Follows the same order as the authorize-error path: serverDiscon is set and both
        // coroutines stopped before the code is read, so a later onDisconnect skips its own
        // prompt.
        autoLogin = false;
        DebugProcess.addLog("_recCloseClient _relogin");
        serverDiscon = true;
        StopCoroutine("_connectGameServer");
        stopLoginTimeout();
        PlayerPrefs.DeleteKey("maxupdate");
        string step = "E002";
        string extra = string.Empty;
        string ver = Global.version.ToString();
        UserOperator.sendOparation(step, extra);

        haveLogind = false;
        CloseClientErrorRespone response = new CloseClientErrorRespone(buff);
        DebugProcess.addLog("Close Client:" + response.error_code);
        SceneManager.instance.IsInGame = false;
        MainApp.Instance.SetGameState(1);
        switch (response.error_code)
        {
            // 1001 relogs in at once, hiding the current message instead of prompting.
            case (int)DisConnectType.ACCOUNT_HAS_BEEN_BINDED:
                NotifyWindow.instance.hideMessage();
                _relogin();
                break;
            case (int)DisConnectType.WRONG_ACCOUNT_PASSWD:
            // Wrong password and unknown account both delete the saved credentials, as the
            // authorize account-fault branch does.
            case (int)DisConnectType.ACCOUNT_NOT_FOUND:
                PlayerPrefs.DeleteKey("Account");
                PlayerPrefs.DeleteKey("Passwd");
                if (!autoLogin)
                {
                    NotifyWindow.instance.showMessage(LanguageMgr.getValue(130279), 1, _relogin);
                }
                else
                {
                    _relogin();
                }
                break;
            case (int)DisConnectType.OTHER_PALCE_LOGIN:
                // 1004 reinitializes the account panel before the prompt.
                AccountInfoPanel.instance.init();
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130280), 1, _relogin);
                break;
            case (int)DisConnectType.VERSION_MISMATCH:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130278), 1, () =>
                {
                    PlayerPrefs.SetInt("maxupdate", 1);
                    Application.Quit();
                });
                break;
            default:
                // Unlisted codes, including 1000, 1006 and 1007, send an exception report before
                // the generic prompt.
                LogManager.instance.sendExceptionMail("Unknow CloseClient " + response.error_code);
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130273), 1, _relogin);
                break;
        }
        autoLogin = false;
    }


    void quitGame()
    {
        Application.Quit();
    }

    public void connectServer()
    {
        // Used as the prompt callback for the channels handled first in _relogin.
        DebugProcess.addLog("登陆失败重连");
		StartCoroutine("_connectGameServer");
	}

    /// <summary>
    /// 被其他设备登录返回登录界面
    /// </summary>
    void _relogin()
    {
        // Broadcasts logout and stops the timeout, then chooses by channel: anzhi and cr_huawei_gc
        // prompt and reconnect through connectServer, migu leaves through GameEscape, and the rest
        // either reconnect at once (autoLogin) or hide the game or hall view and show the login
        // panel.
        EventSystem.sendEvent((int)AllEvent.LogOut,null,0);
        stopLoginTimeout();
        if (Global.channel == "anzhi" || Global.channel == "cr_huawei_gc")
        {
            NotifyWindow.instance.showMessage("登录失败！", 1, connectServer);
            return;
        }
        if (Global.channel == "migu")
        {
            MainApp.Instance.GameEscape();
            return;
        }
        if (autoLogin)
        {
            startConnectCoroutine();
        }
        else
        {
            if (SceneManager.instance.isInScene())
            {
                GameController.Instance.Show(false);
            }
            else
            {
                HallController.Instance.Show(false);
            }
            HallController.Instance.showLogin(true);
            sc.gameManager.ReturnHallFromFishAndOffline();
        }
    }
    
    IEnumerator _initAssets()
    {
		string step = "A002";
		string extra = string.Empty;
		string ver = Global.version.ToString();
		UserOperator.sendOparation(step, extra);

        var files = new List<KeyValuePair<string, int>>();
        string url = string.Empty; 
        int version = 0;
        var t = Time.time;
        // The Json bundle and language table are loaded before the scene and fish lists below are
        // read; the current language en_US selects the English table and every other value keeps
        // the default one.
        if (Global.getResVersion("Json", out url, out version))
        {
            yield return StartCoroutine(AssetManager.instance.loadAsset(url, version));

            var lang = "tDictLanguage";
            if (LanguageManager.CurrentLanguage == "en_US")
            {
                lang = "tDictLanguage_en_US";
            }
            Debug.LogError("lang_________________________" + lang);
            LanguageMgr.instance.resetDictLanguage(lang);
        }
        QWDebug.Log("load json " + (Time.time - t));

        t = Time.time;
        // Gathers url and version for each scene background, each fish resource and the fixed
        // bundle names; names for which getResVersion returns false are skipped.
        var scenes = DataManager.instance.getSceneList();
		foreach (SceneData scene in scenes.Values)
		{
            if (Global.getResVersion(scene.bgRes, out url, out version))
            {
                files.Add(new KeyValuePair<string, int>(url, version));
            }
        }
        var fishs = DataManager.instance.getFishList();
        foreach (FishData fish in fishs.Values)
        {
			if (Global.getResVersion(fish.res, out url, out version))
			{
                files.Add(new KeyValuePair<string, int>(url, version));
            }
        }
		if (Global.getResVersion("Gun", out url, out version))
		{
            files.Add(new KeyValuePair<string, int>(url, version));
        }
		if (Global.getResVersion("Bullet", out url, out version))
		{
            files.Add(new KeyValuePair<string, int>(url, version));
        }
		if (Global.getResVersion("BGM", out url, out version))
		{
            files.Add(new KeyValuePair<string, int>(url, version));
        }
		if (Global.getResVersion("GameBackground", out url, out version))
		{
            files.Add(new KeyValuePair<string, int>(url, version));
        }
        if (Global.getResVersion("GameScene", out url, out version))
        {
            files.Add(new KeyValuePair<string, int>(url, version));
        }
		if (Global.getResVersion("UI_Common", out url, out version))
		{
            files.Add(new KeyValuePair<string, int>(url, version));
        }
		if (Global.getResVersion("UI_Game", out url, out version))
		{
            files.Add(new KeyValuePair<string, int>(url, version));
        }
		if (Global.getResVersion("UI_Hall", out url, out version))
		{
            files.Add(new KeyValuePair<string, int>(url, version));
        }
        // The batch load runs only when at least one entry was gathered.
        if (files.Count > 0)
        {
            yield return StartCoroutine(AssetManager.instance.loadAssets(files));
        }
        QWDebug.Log("load end " + (Time.time - t) + " files " + files.Count);

        t = Time.time;
        // Each getOrLoadAsync leaves its result in AssetManager.instance.asset, so each
        // instantiate must follow its own yield before the next load replaces that value.
        yield return StartCoroutine(AssetManager.instance.getOrLoadAsync("GameBackground", "GameBackground/"));
        goGameBackground = Instantiate(AssetManager.instance.asset) as GameObject;
        yield return StartCoroutine(AssetManager.instance.getOrLoadAsync("GameScene", "GameScene/"));
        goGameScene = Instantiate(AssetManager.instance.asset) as GameObject;

        yield return StartCoroutine(AssetManager.instance.getOrLoadAsync("UI_Common", "UI/"));
        NGUITools.AddChild(goUIRoot, AssetManager.instance.asset as GameObject);

        yield return StartCoroutine(AssetManager.instance.getOrLoadAsync("UI_Game", "UI/"));
        NGUITools.AddChild(goUIRoot, AssetManager.instance.asset as GameObject);

        yield return StartCoroutine(AssetManager.instance.getOrLoadAsync("UI_Hall", "UI/"));
        NGUITools.AddChild(goUIRoot, AssetManager.instance.asset as GameObject);

        // _init runs only after the background, scene and UI objects exist, and it then reports
        // step A003.
        _init();

		step = "A003";
		UserOperator.sendOparation(step, extra);

        // The update manager's final step is started but not awaited.
        StartCoroutine(UpdateManager.instance.loadEnd());
    }

    public void gmCommand(string order)
    {
        // The first word is ignored; "gm debug 1" has three words with debug second, so any
        // existing DebugProcess is destroyed and a new one added, while any third word other than
        // 1 only removes it.
        string[] words = order.Split(' ');
        if (words.Length < 2)
            return;

        if (words[1] == "debug")
        {
            if (words.Length != 3)
                return;

            DebugProcess debug = gameObject.GetComponent<DebugProcess>();
            if (debug != null)
            {
                Destroy(debug);
            }
            if (words[2] == "1")
            {
                gameObject.AddComponent<DebugProcess>();
            }
        }
    }

    void _onEncryptCode(int id, byte[] buff)
    {
    }
	
    //微信分享提示（未安装微信）
    public void notify(string msg)
    {
        // "0" reports WeChat missing and "1" Weibo missing; any other value shows nothing.
        if (msg.Equals("0"))
        {
            NotifyWindow.instance.showMessage("您未安装微信\n无法使用微信分享", 1);
        }
        else if (msg.Equals("1"))
        {
            NotifyWindow.instance.showMessage("您未安装微博\n无法使用微博分享", 1);
        }
    }

    //微信分享提示（2：取消分享；0：分享失败；1：分享成功）
    public void noticeMessage(string msg)
    {
        // The current message is hidden first; "2" means cancelled, "0" failed, and every other
        // value is treated as success.
        NotifyWindow.instance.hideMessage();
        if (msg.Equals("2"))
        {
            NotifyWindow.instance.showMessage("分享取消", 1);
        }
        else if (msg.Equals("0"))
        {
            NotifyWindow.instance.showMessage("分享失败", 1);
        }
        else
        {
            NotifyWindow.instance.showMessage("分享成功", 1);
        }
    }

    void OnApplicationFocus(bool isFocus)
    {
        // Focus changes reach the scene only while the game server is connected.
        if (NetManager.Instance.isConn(SEVER_TYPE.GAME_SERVER))
        {
            SceneManager.instance.OnApplicationFocus(isFocus);
        }
    }
	
    public void OnApplicationPause(bool pauseStatus)
    {
        DebugProcess.addLog("Status : " + pauseStatus);
        // The pause flag is passed to the same scene handler used for focus changes.
        if (NetManager.Instance.isConn(SEVER_TYPE.GAME_SERVER))
        {
            SceneManager.instance.OnApplicationFocus(pauseStatus);
        }
    }
    public void DynamicFontProblemFix()
    {
    }

    public void FixBrokenWord()
    {
        // Does nothing unless both the font and the text asset are set.
        if (null == font || null == txt)
            return;
        
        if (null == chineseTxt)
        {
            chineseTxt = txt.ToString();
        }
        // Adds every character of the text to the dynamic font's texture so those glyphs are
        // present before text is drawn.
        font.RequestCharactersInTexture(chineseTxt);
        var te = font.material.mainTexture;
    }
}
