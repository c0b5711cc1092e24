/*
 * Client-side account settings flow. Request methods build FishStructs requests and send them to
 * the game server, and the three handlers registered in init decode the matching replies and
 * refresh the account widgets. Update-account replies are dispatched first on the result flag and,
 * on success, on the echoed type, so one request method covers nickname, password, phone, email,
 * portrait and verification-code changes. A successful verification-code reply starts a countdown
 * chosen by verifyCodeType, and Update runs that countdown down to zero. Portrait replies are
 * stored in portrait and broadcast through OnPortraitChanged.
 */
using LitJson;
using UnityEngine;

public class AccountInfoManager : Singleton<AccountInfoManager>
{
    public delegate void OnPortraitChangeEvent(string portrait);
    /// <summary>
    /// Raised with the new portrait value after every player-picture reply, including the
    /// placeholder stored on flag 0; it is null when nobody has subscribed.
    /// </summary>
    public event OnPortraitChangeEvent OnPortraitChanged;

    /// <summary>
    /// Last portrait value from the server; it stays unset until the first player-picture reply
    /// arrives.
    /// </summary>
    public string portrait; // 头像buff

    [HideInInspector]
    public float phoneVerifyCountdownTime; // 手机验证码倒计时剩余时间 (秒)

    [HideInInspector]
    public bool isPhoneVerifyCountdown = false; // 是否正在进行手机验证码倒计时

    [HideInInspector]
    public float mailVerifyCountdownTime; // 邮箱验证码倒计时剩余时间 (秒)

    [HideInInspector]
    public bool isMailVerifyCountdown = false; // 是否正在进行邮箱验证码倒计时

    [HideInInspector]
    public int verifyCodeType; // 验证码类型 0：手机 1：邮箱

    protected override void init()
    {
        // Each handler receives the message id and raw payload; none of these replies is handled
        // until init has run.
        MessageManager.register(110020, _recUpdateAcctInfoRespone);
        MessageManager.register(110021, _recGetPlayerPicRespone);
        MessageManager.register(110027, _recGetNickIfUpdateRespone);
    }

    // Update is called once per frame, by MainApp
    public void Update()
    {
        // A countdown ends only once it drops below zero: with 0.05 s left and a 0.1 s frame it
        // becomes -0.05, is clamped to 0 and its flag is cleared, while a value of exactly 0 keeps
        // running for one more frame.
        if (isPhoneVerifyCountdown)
        {
            phoneVerifyCountdownTime -= Time.deltaTime;
            if (phoneVerifyCountdownTime < 0)
            {
                phoneVerifyCountdownTime = 0;
                isPhoneVerifyCountdown = false;
            }
        }

        if (isMailVerifyCountdown)
        {
            mailVerifyCountdownTime -= Time.deltaTime;
            if (mailVerifyCountdownTime < 0)
            {
                mailVerifyCountdownTime = 0;
                isMailVerifyCountdown = false;
            }
        }
    }

    /// <summary>
    /// Sends one account change. The type decides what data means and comes back in the reply,
    /// where it picks the widget to refresh. Only types 2, 3 and 4 carry value; for other types
    /// req.value keeps its default.
    /// </summary>
    public void reqUpdateAcctInfoRequest(string data, string value, uint type)
    {
        FishStructs.UpdateAcctInfoRequest req = new FishStructs.UpdateAcctInfoRequest();
        req.uin = Global.userInfo.uin;
        req.data = data;
        req.type = type;
        if (type == 2 || type == 3 || type == 4)
        {
            req.value = value;
        }
        
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recUpdateAcctInfoRespone(int id, byte[] buff)
    {
        FishStructs.UpdateAcctInfoRespone respone = new FishStructs.UpdateAcctInfoRespone(buff);
        // The outer switch is on the result flag and the inner one on the echoed type. Any flag
        // not listed falls to a generic failure message, and an unknown success type does nothing.
        switch (respone.flag)
        {
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_Success:
                switch (respone.type)
                {
                    case 1:
                        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130232));
                        NickNameWidget.instance.setNickName();
                        NickNameWidget.instance.closePanel();
                        NickNameWidget.instance.setNotify(1);
                        break;
                    case 2:
                        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130233));
                        PasswordWidget.instance.savePasswd();
                        PasswordWidget.instance.closePanel();
                        break;
                    case 3:
                        // Phone and email bindings show the same message and play the gold effect
                        // through the callback; only phone binding also passes the number to
                        // UserOperator.
                        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130234), 1, _playEffect);
                        PhoneNumberWidget.instance.setPhoneNumberLabel();
                        InfoShowPanel.instance.setPhoneNumber();
                        PhoneNumberWidget.instance.closePanel();
                        GuideManager.instance.showBindAccountGuide(false);
                        UserOperator.bindPhone(Global.userInfo.phoneNumber);
                        break;
                    case 4:
                        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130234), 1, _playEffect);
                        EmailWidget.instance.setEmailLabel();
                        InfoShowPanel.instance.setEmail();
                        EmailWidget.instance.closePanel();
                        GuideManager.instance.showBindAccountGuide(false);
                        break;
                    case 5:
                        PortraitWidget.instance.setPortrait();
                        PortraitWidget.instance.closePanel();
                        break;
                    case 6:
                    case 7:
                        // The channel is taken from verifyCodeType rather than from the reply.
                        // Values other than 0 and 1 refresh no widget, but setVerifyCountdown
                        // still starts the mail timer.
                        if (verifyCodeType == 0)
                        {
                            PhoneNumberWidget.instance.setTimeCountdown();
                        }
                        else if (verifyCodeType == 1)
                        {
                            EmailWidget.instance.setTimeCountdown();
                        }
                        setVerifyCountdown(verifyCodeType);
                        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130235));
                        break;
                    default:
                        break;
                }
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_SameNickName:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130236));
                NickNameWidget.instance.resetNickName();
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_NoDiamond:
                // Both branches reset the nickname input; only the message differs, and the
                // TOPPANEL_DIAMOND switch flag chooses it.
                if (Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.TOPPANEL_DIAMOND))
                {
                    NotifyWindow.instance.showMessage(LanguageMgr.getValue(130237));
                    NickNameWidget.instance.resetNickName();
                }
                else
                {
                    NotifyWindow.instance.showMessage(LanguageMgr.getValue(130072));
                    NickNameWidget.instance.resetNickName();
                }
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_Oauth:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130238));
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_DataType:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130239));
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_NotFormat:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130240));
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_NotInCons:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130241));
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_InCons:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130242));
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_Haved:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130243));
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_InconName:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130244));
                break;
            case (uint)FishStructs.UpdateAcctInfoRespone.EResult.eResult_TooCantNickName://昵称已经被敏感词过滤掉了
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130318));
                NickNameWidget.instance.resetNickName();
                break;
            default:
                NotifyWindow.instance.showMessage(LanguageMgr.getValue(130245));
                break;
        }
    }

    /// <summary>
    /// Asks for a player's picture; type and data are passed through unchanged, with type cast to
    /// uint.
    /// </summary>
    public void reqGetPlayerPicRequest(int type, string data)
    {
        FishStructs.GetPlayerPicRequest req = new FishStructs.GetPlayerPicRequest();
        req.type = (uint)type;
        req.data = data;

        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recGetPlayerPicRespone(int id, byte[] buff)
    {
        FishStructs.GetPlayerPicRespone respone = new FishStructs.GetPlayerPicRespone(buff);

        // A zero flag stores a fixed placeholder string instead of respone.data; listeners are
        // notified in both cases.
        if (respone.flag == 0)
        {
            portrait = "系统头像";
        }
        else
        {
            portrait = respone.data;
        }
        if (OnPortraitChanged != null)
        {
            OnPortraitChanged(portrait);
        }
    }

    public void reqGetNickIfUpdateRequest()
    {
        FishStructs.GetNickIfUpdateRequest req = new FishStructs.GetNickIfUpdateRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recGetNickIfUpdateRespone(int id, byte[] buff)
    {
        FishStructs.GetNickIfUpdateRespone respone = new FishStructs.GetNickIfUpdateRespone(buff);

        // The count is cast to int and passed to setNotify, and the update is skipped when no
        // nickname widget instance exists.
        int number = (int) respone.number;

        if (NickNameWidget.instance != null)
        {
            NickNameWidget.instance.setNotify(number);
        }
    }

    /// <summary>
    /// Callback handed to NotifyWindow after a phone or email binding succeeds.
    /// </summary>
    private void _playEffect()
    {
        GoldEffect.instance.playGoldEffect();
    }

    /// <summary>
    /// Type 0 starts a 180-second phone countdown and any other value starts a 60-second mail
    /// countdown. Calling it while a timer is running restarts that timer at full length.
    /// </summary>
    public void setVerifyCountdown(int type)
    {
        if (type == 0)
        {
            phoneVerifyCountdownTime = 180f;
            isPhoneVerifyCountdown = true;
        }
        else
        {
            mailVerifyCountdownTime = 60f;
            isMailVerifyCountdown = true;
        }
    }

    /// <summary>
    /// Only sends the authentication-status request through the DataAccountInfo module.
    /// </summary>
    public void show()
    {
        DataAccountInfo dataAccount = DataCenter.getModule<DataAccountInfo>();
        dataAccount.reqAuthenticationStatusRequest();
    }

    /// <summary>
    /// true behaves like show(). false skips the request, clears the panel's first-time flag and
    /// opens the check-in screen instead.
    /// </summary>
    public void show(bool flag)
    {
        if (flag)
        {
            DataAccountInfo dataAccount = DataCenter.getModule<DataAccountInfo>();
            dataAccount.reqAuthenticationStatusRequest();
        }
        else
        {
            AccountInfoPanel.instance.isFirstTime = false;
            Singleton<CheckInManager>.instance.Show();
        }
    }

    public void queryRealNameAuthenticationFlag()
    {
        DataAccountInfo dataAccount = DataCenter.getModule<DataAccountInfo>();
        dataAccount.reqAuthenticationFlagRequest();
    }
}
