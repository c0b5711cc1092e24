/*
 * Keeps the client's scored-match state: schedule, sign-up room, game status and remaining time.
 * It turns four server messages into that state, plus on-screen notices and events for the windows
 * that subscribe. Start registers the message handlers and a login hook that zeroes every field,
 * so state from an earlier login is not carried over. Info and rank replies are passed on to
 * listeners, sign-up replies choose a localized notice and record the room, and rank-status
 * replies drive the match from announcement through start to end. The stored joyGameStatus later
 * decides how a rank reply is shown.
 */
using System;
using System.Collections.Generic;
using FishStructs;
using UnityEngine;

/// <summary>
/// 竞技赛接口的数据收发管理器,需要监听的事件在对应的窗口实现即可
/// </summary>
public partial class JoyManager : MonoBehaviour
{
    private const bool JOY_OPEN = false; 

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one every window reaches through this
    /// field.
    /// </summary>
    static public JoyManager instance;

    /// <summary>
    /// 时间距日程活动ID,用来区别不同的场次
    /// </summary>
    [HideInInspector]
    public int scheduleId;
    /// <summary>
    /// 报名活动的ID 
    /// </summary>
    [HideInInspector]
    public int signScheduleId;

    /// <summary>
    /// 是否已经报名比分赛
    /// </summary>
    [HideInInspector]
    public int joyGameStatus;

    /// <summary>
    /// Match room the player is signed up for or playing in. normalRoomId is read from that room's
    /// note field, and it is the room that _jumpToJoyGame enters.
    /// </summary>
    public uint roomId;
    [HideInInspector]
    public uint normalRoomId;
    [HideInInspector]
    public int signStatus;  //报名状态
    [HideInInspector]
    public uint signRoom;   //报名比赛场

    /// <summary>
    /// _leftTime holds the seconds received with the start status, and recieveTime holds the
    /// DateTime ticks at receipt. leftTime() combines the two.
    /// </summary>
    private float _leftTime;// 比赛的剩余时间
    private long recieveTime;
    #region 事件
    public delegate void JoyInfoDelegate(TalentLookRespone info);
    public delegate void JoyRankDelegate(List<NewRankInfoVip> list);
    public delegate void JoySignUpDelegate(int result);
    public delegate void JoyGameLeftTimeDelegate(float leftTime);
    public delegate void JoyGameStartDelegate(int type);//type: 1是从比赛场进入比分赛  2是从正常场进入比分赛
    public event JoyRankDelegate OnJoyRank;
    public event JoyInfoDelegate OnJoyInfo;
    public event JoySignUpDelegate OnJoySignUp;
    public event JoyGameLeftTimeDelegate OnJoyLeftTime;
    public event JoyGameStartDelegate OnJoyGameStart;

    #endregion
    #region 生命周期
    void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        init();
        EventSystem.register((int)Global.GameEvent.LOGIN, onLogin);
    }

    /// <summary>
    /// Runs on every login and clears all match fields, including the countdown pair.
    /// </summary>
    void onLogin(int nEvent,System.Object param)
    {
        scheduleId = 0;
        signScheduleId = 0;
        joyGameStatus = 0;
        roomId = 0;
        normalRoomId = 0;
        signStatus = 0;
        signRoom = 0;

        _leftTime = 0.0f;
        recieveTime = 0;
    }

    #endregion

    #region 初始化

    protected void init()
    {
        // Each server message id is bound to one receive handler, which gets the raw payload
        // bytes.
        MessageManager.register(110320, _recJoyInfo);
        MessageManager.register(110321, _recJoySignup);
        MessageManager.register(110322, _recJoyRank);
        MessageManager.register(110323, _recJoyRankStatus);
    }

    #endregion

    #region 发起请求

    private void _recJoyInfo(int id, byte[] buff)
    {
        // Closes the wait window that a request put up before the reply arrived.
        WaitWindow.instance.hide();

        TalentLookRespone rec = new TalentLookRespone(buff);

        // The schedule id is stored before listeners run, so they already see the new value.
        scheduleId = rec.scheduleId;
        if (OnJoyInfo != null)
        {
            OnJoyInfo(rec);
        }
    }

    private void _recJoyRank(int id, byte[] buff)
    {
        WaitWindow.instance.hide();

        TalentRankRespone rec = new TalentRankRespone(buff);
        // _recJoyRankStatus stores 4 and then calls requestJoyRank, so the rank reply that follows
        // a match end shows the player's own result instead of raising OnJoyRank.
        if (joyGameStatus == 4)
        {
            long personalScore = 0;
            long personalReward = 0;
            long personalGold = 0;
            int personalRank = 0;
            // Looks for the player's own uin. If it is absent, rank and score stay 0. Rows are
            // logged only up to the player's own row.
            for (int i = 0; i < rec.rankList.Count; i++)
			{
                if (rec.rankList[i].uin == Global.userInfo.uin)
                {
                    personalRank = rec.rankList[i].rank;
                    personalScore = rec.rankList[i].score;
                    break;
                }
                DebugProcess.addLog("rank:" + rec.rankList[i].rank + "  nick:" + rec.rankList[i].nick);
			}

            VipData vd = Singleton<DataManager>.instance.getVip((int)Global.userInfo.vip);
            if (vd == null)
            {
                // With no VIP row for the player's level, the whole score counts as gold and there
                // is no bonus.
                personalGold = personalScore;
                personalReward = 0;
            }
            else
            {
                // Splits the score into base gold and VIP bonus by dividing by 1 + vipMatchPlus%.
                // For example, a score of 1200 with vipMatchPlus 20 gives 1200 / 1.2 = 1000 gold
                // and 200 reward. The uint cast drops any fraction.
                personalGold = (uint)(personalScore / (vd.vipMatchPlus * 0.01f + 1));
                personalReward = personalScore - personalGold;
            }

            GameResultWin.instance.showText(string.Format(LanguageMgr.getValue(LanguageKey.JOY_WIN), personalGold, personalReward, personalScore, personalRank));
        }else
        {
            if (OnJoyRank != null)
            {
                OnJoyRank(rec.rankList);
            }
        }
    }

    private void _recJoySignup(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
  
        FishStructs.TalentSignupRespone rc = new TalentSignupRespone(buff);         
        string notify = string.Empty;
        // Each result code selects a localized notice, and any code not listed gets
        // JOY_SIGNUP_ERROR_8.
        switch (rc.result)
        {
            case -1:
                notify = LanguageMgr.getValue(LanguageKey.DIAMOND_NOT_ENOUGH);
                break;

            case -2:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_0);
                break;

            case -3:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_1);
                break;

            case -4:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_2);
                break;

            case -5:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_3);
                break;

            case -6:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_4);
                break;

            case 1:
                notify = LanguageMgr.getValue(LanguageKey.Notify_BindingSuccess);
                break;

            case 2:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_5);
                break;

            case 3:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_6);
                 

                // Result 3 also reports success (value 1) to listeners, but only when it concerns
                // the room already recorded in signRoom.
                if ((signRoom == rc.roomId) && OnJoySignUp != null)
                {
                    OnJoySignUp(1);
                }
                break;

            case 4:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_7);
                break;

            case 5:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_5);
                break;
                
            default:
                notify = LanguageMgr.getValue(LanguageKey.JOY_SIGNUP_ERROR_8);
                break;
        }
       
        
        //此情况下，跳去钻石商店
        if (rc.result == (int)JOY_SIGN_UP_ERROR.CODE_JOY_SCHEDULE_COIN_NOT_ENOUGH||
            rc.result==(int)JOY_SIGN_UP_ERROR.CODE_JOY_SCHEDULE_DIAMOND_NOT_ENOUGH)
        {
            // A yes-no prompt whose yes action closes the match window and requests the shop list.
            NotifyWindow.instance.showMessage(notify, NotifyType.yesNo,()=>{
                JoyWindow.instance.showWindow(false);
                Singleton<ShopManager>.instance.reqShopList(ShopListRequestType.Shop);
            });
        }
        else
        {
            NotifyWindow.instance.showMessage(notify, NotifyType.confirm);
        }

        // Only result 1 records a sign-up. The fields are set before the event fires, so HasSignUp
        // already returns true inside listeners.
        if (rc.result == 1)
        {
            roomId = rc.roomId;
            normalRoomId = (uint)Singleton<DataManager>.instance.getRoom((int)roomId).note;

            signStatus = 1;
            signRoom = rc.roomId;
            if (OnJoySignUp != null)
            {
                OnJoySignUp(rc.result);
            }
        }
    }

    private void _recJoyRankStatus(int id,byte[] buff)
    {
        TalentRankStatus rc = new TalentRankStatus(buff);
        // Status 2 is an announcement and leaves joyGameStatus as it was. Every other status is
        // stored.
        if (rc.result != 2)
        {
            joyGameStatus = rc.result;
        }
        if (rc.result == 2 )
        {
            if ( rc.uin == 0)
            {
                //rank status自己的信息只有房间id是有可能有效的,所以只管弹出是否进入的通知
                //如果发现自己弹出进入比分赛的通知，不再提醒
                if(Singleton<SceneManager>.instance.IsInGame && Singleton<SceneManager>.instance.roomData.roomFlag != 1 && signStatus != 1  && Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.ATHLETICS_BUTTON_NEW))
                {
                    JoySignNotify.instance.ShowNotify(true); 
                }
            }
            else
            {
                // A nonzero uin marks the player's own sign-up, which is recorded without showing
                // a notice.
                signStatus = 1;
                signRoom = rc.roomId;
            }
        }
        else if (rc.result == 3)
        {
            Debug.Log("Joy Start");
            // The countdown is anchored at receipt, and leftTime later subtracts the time that has
            // passed since then.
            _leftTime = rc.time;
            recieveTime = DateTime.Now.Ticks;
            signStatus = 1;
            signRoom = rc.roomId;
            roomId = rc.roomId;
            normalRoomId = (uint)Singleton<DataManager>.instance.getRoom((int)roomId).note;
            signScheduleId = rc.scheduleId;
            // When the player is in a non-match game, a prompt is shown unless they already sit in
            // this match's normal room, in which case OnJoyGameStart is raised instead.
            if (Singleton<SceneManager>.instance.IsInGame)
            {
                if (GameWindow.Instance.gameType != (int)GameType.MatchGame)
                {
					if (normalRoomId != Singleton<SceneManager>.instance.roomId) 
					{
						JoyGameStartNorify.instance.Show(true);
					} 
					else 
					{
						// The start event is raised only when a window has subscribed to it.
						if (OnJoyGameStart != null)
						{
							OnJoyGameStart((int)GameType.JoyGame);
						}
					}
				}
            }
            else
            {
                JoyGameStartNorify.instance.Show(true);
            }

            // Listeners get the remaining time right away. This is about rc.time plus 0.9 seconds.
            if (OnJoyLeftTime != null)
            {
                OnJoyLeftTime(leftTime());
            }
        }
        else if (rc.result == 4)
        {
            // The PVP info panel is hidden only while in a game whose room flag is not 1.
            if (Singleton<SceneManager>.instance.IsInGame && Singleton<SceneManager>.instance.roomData.roomFlag != 1)
            {
                PvpGameInfoPanel.instance.Show(false);
            }
            // The rank request is sent before the sign-up fields are cleared, while joyGameStatus
            // is already 4.
            requestJoyRank();

            signScheduleId = 0;
            signStatus = 0;
            roomId = 0;
            normalRoomId = 0;
        }
        else if (rc.result == 5)
        {
            // Status 5 clears sign-up like status 4 does, but it requests no ranking and shows the
            // JOY_MIDDLE text instead. In both cases signRoom keeps its value.
            signScheduleId = 0;
            signStatus = 0;
            roomId = 0;
            normalRoomId = 0;

            GameResultWin.instance.showText(LanguageMgr.getValue(LanguageKey.JOY_MIDDLE));
        }
    }


    public float leftTime()
    {
        // Ticks are 100 ns each, so multiplying by 1e-7 gives seconds. For example, 60 seconds
        // received with 5 seconds elapsed gives 60 - 5 + 0.9 = 55.9. The result is not clamped and
        // goes negative once the time is past.
        return _leftTime - ((float)(DateTime.Now.Ticks - recieveTime) * 0.0000001f) + 0.9f;
    }

    private void _jumpToJoyGame()
    {
        Singleton<SceneManager>.instance.leaveScene();
        // Leaves the current scene first, then asks to enter the normal room of the match.
        Singleton<SceneManager>.instance.reqEnterGame(normalRoomId);
    }

    public bool HasSignUp(uint roomId)
    {
        // All three conditions must hold. After a match ends signRoom keeps its value, but
        // signStatus 0 makes this return false.
        if(signStatus!=0&&signRoom !=0&&roomId==signRoom)
            return true;
        else
            return false;
    }
    #endregion
    private void _openJoyWin()
    {
        // Switches the hall's active sub-window to the PK view.
        HallController.Instance.NowWin = HallSunWin.PK;
    }
}
