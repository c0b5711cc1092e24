/*
 * Drives the main hall screen. Awake caches the turntable area, publishes the singleton and wires
 * the hall buttons to handlers, and most of those handlers ask
 * HallController.Instance.ChangeWindow to open a sub-window. Show slides the turntable in or out.
 * When showing, it also refreshes the nickname and currency labels from Global.userInfo, and the
 * same refresh runs whenever HallManager raises onUserInfoChanged. Start subscribes to the
 * portrait and user-info events, and OnDestroy removes them. switchWin toggles between the
 * turntable and the room list and reports the chosen state to MainApp.
 */
using UnityEngine;
using System.Collections;


public class HallWindow : MonoBehaviour
{
    /// <summary>
    /// Child named AreaTurntable, found in Awake; Show tweens it and switchWin plays its
    /// ShowAnimation, so it must be found before either runs.
    /// </summary>
    private GameObject areaTurntable;

    public GameObject wndTicket;
    public GameObject wndDiamond;
    public UILabel nickLabel;
    public UILabel goldLabel;
    public UILabel moneyLabel;
    public UILabel ticketLabel;
    public UILabel vipLabel;
    public GameObject lightEdge;
    public Transform goldTransform;
    public UISprite portrait;

    public GameObject btnEnterArea;
    public GameObject btnBubble;
    public GameObject btnChallenge;
    public GameObject btnHead;
    public GameObject widgetButtonShop;
    public GameObject widgetButtonCharge;
    public GameObject widgetButtonFriend;
    public GameObject widgetButtonSet;
    public GameObject shareToggle;
    public GameObject btnTask;
    public GameObject btnKnapsack;
    public GameObject btnRank;
    public GameObject btnChat;
    public GameObject btnGift;  
    public GameObject btnMail;
    public GameObject btnRecharge;
    public GameObject btnFirstRecharge;
    public GameObject btnActivity;
    public GameObject btnAthletic;
    public GameObject btnSharpTime;
    public GameObject btnDailyTask;
    public GameObject btnRechargeAdd;
    public GameObject btnShopAdd;
    public GameObject btnTicketAdd;
    public GameObject windowTop;
    public GameObject fingerController;
    public GameObject btnService;
    public GameObject btnBullet;
    public GameObject btnSpringFes;
    public GameObject btnVip;
    public GameObject btnCheckIn;
    public GameObject btnVipPackage;

    public GameObject btnReturn;//返回大厅按钮

    public bool isDrawSuccess = false;

    private int currentwindowIndex;


    /// <summary>
    /// Set in Awake, so the most recently awakened HallWindow is the one returned by Instance.
    /// </summary>
    private static HallWindow instance;
    public static HallWindow Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// 显示隐藏GameHall
    /// </summary>
    /// <param name="visible"></param>
    public void Show(bool visible)
    {
        if (visible)
        {
            // Slides the turntable back to its local origin over 0.2 s; HideWin's delay is
            // two-thirds of this duration.
            TweenPosition.Begin(areaTurntable, 0.2f, Vector3.zero);
            // Game state 1 is reported on every show; Start repeats the same call 0.5 s after
            // start-up.
            MainApp.Instance.SetGameState((int)1);
            gameObject.SetActive(true);
            // Refreshes the nickname and the numeric labels so they match Global.userInfo after
            // time spent away from the hall.
            SetMainUserData();
        }
        else
        {

            // Starts moving the turntable to a point computed past the bottom screen edge; the
            // whole window is deactivated right after, in the same call.
            TweenPosition.Begin(areaTurntable, 0.2f, Global.TweenOutScreenEdge(ScreenEdge.Bottom, 0, (UIWidget.Pivot.Center)));

            gameObject.SetActive(false);
        }
    }

    void Awake()
    {
        isDrawSuccess = false;
        instance = this;
        // The lookup is by child name, so renaming AreaTurntable in the scene makes this line
        // throw a NullReferenceException.
        areaTurntable = transform.Find("AreaTurntable").gameObject;

        // The enter-area button and the bubble button both open the novice room list through the
        // same handler.
        UIEventListener.Get(btnEnterArea).onClick = (GameObject go) =>
        {
            ShowRoomList();
        };
        UIEventListener.Get(btnBubble).onClick = (GameObject go) =>
        {
            ShowRoomList();
        };
        UIEventListener.Get(btnHead).onClick = (GameObject go) =>
        {
            InfoWin();
        };
        UIEventListener.Get(widgetButtonShop).onClick = (GameObject go) =>
        {
            ShopWin();
        };
        UIEventListener.Get(btnKnapsack).onClick = (GameObject go) =>
        {
            Knapsack();
        };
        UIEventListener.Get(widgetButtonCharge).onClick = (GameObject go) =>
        {
            ChargeWin();
        };
        UIEventListener.Get(widgetButtonFriend).onClick = (GameObject go) =>
        {
            FriendWin();
        };
        UIEventListener.Get(widgetButtonSet).onClick = (GameObject go) =>
        {
            SetWin();
        };
        UIEventListener.Get(btnTask).onClick = (GameObject go) =>
        {
            TaskWin();
        };
        UIEventListener.Get(btnChat).onClick = (GameObject go) =>
        {
            ChatWin();
        };
        UIEventListener.Get(btnMail).onClick = (GameObject go) =>
        {
            MailWin();
        };
        UIEventListener.Get(btnCheckIn).onClick = (GameObject go) =>
        {
            CheckInWin();
        };
        UIEventListener.Get(btnGift).onClick = (GameObject go) =>
        {
            GiftWin();
        };
        UIEventListener.Get(btnVipPackage).onClick = (GameObject go) =>
        {
            VipPackageWin();
        };
        UIEventListener.Get(btnRecharge).onClick = (GameObject go) =>
        {
            RechargeWin();
        };
        UIEventListener.Get(btnRank).onClick = (GameObject go) =>
        {
            RankWin();
        };

        UIEventListener.Get(btnFirstRecharge).onClick = (GameObject go) =>
        {
            FirstRechargeWin();//首充活动
        };
        // The recharge add button passes 3 and the shop add button passes 0; both end in
        // showShopPanel, which sends the same requests either way.
        UIEventListener.Get(btnRechargeAdd).onClick = (GameObject go) =>
        {
            showShopPanel(3);
        };
        UIEventListener.Get(btnShopAdd).onClick = (GameObject go) => {
            showShopPanel(0);
        };

        UIEventListener.Get(btnTicketAdd).onClick = (GameObject go) =>
        {
            ExchangeWin();
        };

        UIEventListener.Get(btnChallenge).onClick = (GameObject go) =>
        {
            ChallengeWin();//勇士挑战赛
        };

        UIEventListener.Get(btnActivity).onClick = (GameObject go) =>
        {
            ActivityWin();//活动
        };

        UIEventListener.Get(btnService).onClick = (GameObject go) =>
        {
            showServiceWin();//客服界面
        };

        UIEventListener.Get(btnAthletic).onClick = (GameObject go) =>
        {
            AthleticWin();//竞技赛
        };

        UIEventListener.Get(btnBullet).onClick = (GameObject go) =>
        {
            showBullteWin();//通知板
        };

        UIEventListener.Get(btnSharpTime).onClick = (GameObject go) =>
        {
            sharpTimeGiftWin();//整点礼包
        };

        UIEventListener.Get(btnSpringFes).onClick = (GameObject go) =>
        {
            springFesActivityWin();//春节活动
        };
        //vip界面
        UIEventListener.Get(btnVip).onClick = (GameObject go) =>
        {
            VipPanel();//vip界面
        };

        UIEventListener.Get(btnDailyTask).onClick = (GameObject go) =>
        {
            showDailyTaskPanel();//每日任务界面
        };

        //返回大厅按钮
        UIEventListener.Get(btnReturn.gameObject).onClick = (GameObject go) =>
        {
            // Leaving goes through an exchange request first; see returnHall.
            returnHall();
        };
        showAward();
    }

    void Start()
    {
        // SetGameState is invoked by its name string, so renaming that private method breaks this
        // delayed call at run time without a compile error.
        Invoke("SetGameState", 0.5f);

        // C# delegate equality compares target and method, so the new delegate built in OnDestroy
        // removes the one added here.
        Singleton<AccountInfoManager>.instance.OnPortraitChanged += new AccountInfoManager.OnPortraitChangeEvent(setPortrait);
        Singleton<HallManager>.instance.onUserInfoChanged += updatePlayerAccountInfo;

        // iTween RotateBy measures amount in full turns, so the light edge makes one turn about
        // negative Z every 2.3 s at constant speed, looping forever.
        iTween.RotateBy(lightEdge, iTween.Hash(
            "amount", new Vector3(0, 0, -1),
            "time", 2.3f,
            "loopType", "loop", "easeType", iTween.EaseType.linear));
    }

    /// <summary>
    /// Only hides the diamond window; Awake calls it so that window starts closed.
    /// </summary>
    public void showAward() {

        wndDiamond.SetActive(false);
    }

    /// <summary>
    /// Any non-zero value shows the chat button; only 0 hides it.
    /// </summary>
    public void showChat(int enable)
    {
        if (enable == 0)
        {
            btnChat.SetActive(false);
        }
        else
        {
            btnChat.SetActive(true);
        }
    }

    /// <summary>
    /// Any non-zero value shows the friend button; only 0 hides it.
    /// </summary>
    public void showFriend(int enable)
    {
        if (enable == 0)
        {
            widgetButtonFriend.SetActive(false);
        }
        else
        {
            widgetButtonFriend.SetActive(true);
        }
    }

    public void showSpringFesActivity(bool enable)
    {
        btnSpringFes.SetActive(enable);
    }

    void OnEnable()
    {
        // Replays the top-bar animation on every activation, including each Show(true).
        windowTop.GetComponent<Animation>().Play();

        // The second argument follows the enabled state: true here and false in OnDisable.
        SingletonMonoBehavior<AnnoucementManager>.instance.showAnnoucement(true, true);
    }

    public void OnDisable()
    {
        SingletonMonoBehavior<AnnoucementManager>.instance.showAnnoucement(true, false);
    }

    void OnDestroy()
    {
        Singleton<AccountInfoManager>.instance.OnPortraitChanged -= new AccountInfoManager.OnPortraitChangeEvent(setPortrait);
        Singleton<HallManager>.instance.onUserInfoChanged -= updatePlayerAccountInfo;
    }

    private void InitWindow()
    {
        areaTurntable.SetActive(true);
    }

    private void showBullteWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.BulletinBoard);
    }

    /// <summary>
    /// Target of the delayed Invoke in Start; it repeats the state change that Show(true) makes.
    /// </summary>
    private void SetGameState()
    {
        MainApp.Instance.SetGameState((int)1);
    }

    /// <summary>
    /// The VIP button opens the HallSunWin.Recharge window, not a window of its own.
    /// </summary>
    public void VipPanel()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Recharge);
    }
    #region 更新玩家公共UI及资料
    /// <summary>
    /// 初始化玩家数据
    /// </summary>
    public void SetMainUserData()
    {
        // Global.userInfo must already be filled in; the numeric labels come from the
        // parameterless updatePlayerAccountInfo.
        nickLabel.text = Global.userInfo.nick;
        updatePlayerAccountInfo();
    }

    /// <summary>
    /// update头像
    /// </summary>
    /// <param name="icon"></param>
    public void setPortrait(string icon)
    {
        // Handler for AccountInfoManager.OnPortraitChanged; the icon string is used directly as an
        // NGUI sprite name.
        portrait.spriteName = icon;
    }

    public void setVipLevel()
    {
    }

    public void setNickNameLabel(string name)
    {
        nickLabel.text = name;
        // Also writes the global profile, so a later SetMainUserData shows the same name.
        Global.userInfo.nick = name;
    }

    public void setGoldLabel(uint curGold)
    {
        goldLabel.text = uintToString(curGold);
    }

    /// <summary>
    /// Shows values passed by the caller instead of Global.userInfo, yet the ticket label still
    /// adds Global.userInfo.stones: ticket 40 with 15 stones shows 55. The ticket total is printed
    /// in full, without the ten-thousand abbreviation.
    /// </summary>
    public void updatePlayerAccountInfo(uint gold, uint money, uint ticket)
    {
        goldLabel.text = uintToString(gold);
        moneyLabel.text = uintToString(money);
        ticketLabel.text = (ticket + Global.userInfo.stones).ToString();
    }

    /// <summary>
    /// 更新玩家金币，钻石，奖券
    /// </summary>
    public void updatePlayerAccountInfo()
    {
        if (Global.userInfo.coin != 30500)//第一次进入游戏服务器时,标记如果是第一次玩游戏
        {
            PlayerPrefs.SetInt("step", 6);
        }
        goldLabel.text = uintToString(Global.userInfo.coin);
        moneyLabel.text = uintToString(Global.userInfo.money);
        // The shop panel receives the already abbreviated strings, so it shows the same text as
        // the hall; ShopPanel.Instance must exist whenever this handler runs.
        ShopPanel.Instance.updateGoldAndMoney(goldLabel.text, moneyLabel.text);
        // Tickets and stones are shown as one combined number, printed in full.
        ticketLabel.text = (Global.userInfo.ticket + Global.userInfo.stones).ToString();
        // The VIP level goes through the same abbreviation as the currencies.
        vipLabel.text = uintToString(Global.userInfo.vip);
    }

    /// <summary>
    /// 数字转换，超过万变成万里显示
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    public static string setNumberFormat(int num)
    {
        string resString = string.Empty;
        float intNum = 10000;
        if (num < intNum)
        {
            resString = num.ToString();
        }
        else if (num >= intNum)
        {
            float res = num / 10000;
            resString = ((int)res).ToString() + LanguageMgr.getValue(130056);//万
        }
        return resString;
    }
    //显示玩家的 金币 钻石 奖券
    public string uintToString(uint num)
    {
        string resString = string.Empty;
        float intNum = 10000;
        if (num < intNum)
        {
            resString = num.ToString();
        }
        else if (num >= intNum)
        {
            float res = num / 10000;
            resString = ((int)res).ToString() + LanguageMgr.getValue(130056);//万
        }
        return resString;
    }
    #endregion

    #region 道具栏点击事件
    //进入房间列表
    /// <summary>
    /// 进入房间列表
    /// </summary>
    public void ShowRoomList()
    {
        Singleton<RoomManager>.instance.enterArea(1/*新手场*/, 1);//进入体验房 category 写死 1
    }
    //个人信息
    private void InfoWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Info);
    }
	//玩家商城
    public void ShopWin()
    {
        // When no shop entries are cached yet, this click only sends a shop-list request through
        // ShopManager and opens no window.
        if (Singleton<ShopManager>.instance.shopInfoList.Count > 0)
        {
            HallController.Instance.ChangeWindow(HallSunWin.Shop);
        }
        else
        {
            Singleton<ShopManager>.instance.reqShopList(ShopListRequestType.Shop);
        }
    }
    //兑换界面
    void ExchangeWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Exchange);
    }
    //背包系统
	private void Knapsack()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Bag);
    }
    //充值界面
    void ChargeWin()
    {
        // The storage window opens only while currentwindowIndex is 0; for any other value the
        // localized notice 130059 is shown with no callback.
        if (currentwindowIndex == 0)
        {
            HallController.Instance.ChangeWindow(HallSunWin.Storage);
        }
        else
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130059), 0, null, false);
        }
    }

    //好友界面
    void FriendWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Friend);
    }
    //玩家任务
	private void TaskWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Task);
    }

    //排行榜
	private void RankWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Rank);
    }

    private void ChatWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Chat);
    }

    private void GiftWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Gift);
    }

    public void SetWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Set);
    }

    //玩家邮件系统
    private void MailWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Mail);        
    }
    //签到界面
    void CheckInWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.CheckIn);
    }

    void VipPackageWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.VipPackage);
    }

    void RechargeWin()
    {
        // Unlike most handlers, recharge opens WebExchangeMgr instead of a HallController window.
        Singleton<WebExchangeMgr>.instance.open();
    }

    void FirstRechargeWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.FirstRecharge);
    }

    void ChallengeWin()
    {
        // Enters area 4 with category 2 before switching the hall to the challenge window.
        Singleton<RoomManager>.instance.enterArea(4u, 2);
        HallController.Instance.ChangeWindow(HallSunWin.Challenge);
    }

    void ActivityWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Activity);
    }

    /// <summary>
    /// Requests an exchange of the current coin balance with 0 as the second value, then sends a
    /// LogoutRequest carrying the player's uin to the game server, then asks the game manager to
    /// return from the fishing scene. Unlike returnHall, it does not wait for the exchange result.
    /// </summary>
    public void showShopPanel(int type)
    {
        ExchangeManager.instance.reqExchangeBean(Global.userInfo.coin, 0);
        FishStructs.LogoutRequest request = new FishStructs.LogoutRequest();
        request.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
        sc.gameManager.ReturnHallFromFish();
    }
    #endregion


    /// <summary>
    /// Leaving takes two steps: the coin and ticket balances are sent through ExchangeManager, and
    /// _returnHall runs when onDrawWealth fires. If an ExchangeManager exists whose isDrawSuccess
    /// is false, the click is ignored. If none is in the scene, one is created on a new GameObject
    /// named _ExchangeManager before the request is sent.
    /// </summary>
    void returnHall()
    {
        if (ExchangeManager.instance != null && !(ExchangeManager.instance.isDrawSuccess))
        {
            return;
        }

        ExchangeManager _instance = FindObjectOfType<ExchangeManager>();
        if (_instance == null)
        {
            GameObject go = new GameObject("_ExchangeManager");
            go.AddComponent<ExchangeManager>();
        }
        Debug.LogError("Global.userInfo.coinGlobal.userInfo.coinGlobal.userInfo.coin::::::::::::::" + Global.userInfo.coin);
        ExchangeManager.instance.reqExchangeBean(Global.userInfo.coin, Global.userInfo.ticket);
        // _returnHall removes this subscription itself, so each accepted click adds one handler
        // that runs once.
        ExchangeManager.instance.onDrawWealth += _returnHall;
    }

    void _returnHall()
    {
        ExchangeManager.instance.onDrawWealth -= _returnHall;
        // A balance of 0 takes the return path that also leads to payment; any positive balance
        // takes the plain return.
        if (Global.userInfo.coin <= 0)
            sc.gameManager.ReturnHallFromFishAndPay();       
        else
            sc.gameManager.ReturnHallFromFish();
    }

    void showServiceWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.service);
    }

    void AthleticWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Athletic);
    }

    void sharpTimeGiftWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.SharpTime);
    }

   
    /// <summary>
    /// For AreaTurntable, it shows the turntable, plus the guide finger and bubble particles only
    /// while HallController's current window is Hall. For RoomList, it initialises the table
    /// window, hides the turntable, finger and bubbles, and refreshes the room list. Every winType,
    /// including other values, is then passed to MainApp as the game state, so the enum values
    /// double as state ids.
    /// </summary>
    public void switchWin(WinType winType)
    {
        if (winType == WinType.AreaTurntable)
        {
            showAreaTurnTable(true);
            showTableWindow(false);
            if (HallController.Instance.NowWin == HallSunWin.Hall)
            {
                fingerController.SetActive(true);
                ParticleManager.instance.playBubble();
            }
        }
        else if (winType == WinType.RoomList)
        {
            showTableWindow(true);
            showAreaTurnTable(false);
            fingerController.SetActive(false);
            RoomListPanel.instance.updateRoomListUI();
             ParticleManager.instance.stopBubble();
        }

        MainApp.Instance.SetGameState((int)winType);        
    }

    private void showAreaTurnTable(bool bShow)
    {
        areaTurntable.GetComponent<ShowAnimation>().Show(bShow);
    }

    public void showTableWindow(bool bShow)
    {
        // Passing false does nothing here.
        if (bShow)
        {
            TableWindow.Instance.initPanel();
        }
    }

    public void springFesActivityWin()
    {
        HallController.Instance.ChangeWindow(HallSunWin.ActivityRank);
    }
    /// <summary>
    /// The coroutine runs on this component, so if the hall is deactivated before the delay ends,
    /// the coroutine stops and the window stays active.
    /// </summary>
    public void HideWindow(GameObject window)
    {
        StartCoroutine(HideWin(window));
    }


    public void showDailyTaskPanel()
    {
        HallController.Instance.ChangeWindow(HallSunWin.DailyTask);
    }


    IEnumerator HideWin(GameObject window)
    {
        // 0.2 * 2 / 3 is about 0.133 s, which is two-thirds of the 0.2 s turntable tween used in
        // Show.
        yield return new WaitForSeconds(0.2f * 2 / 3);
        window.SetActive(false);
    }

    public void controlShow()
    {
    }
}
