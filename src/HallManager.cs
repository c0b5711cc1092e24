/*
 * Keeps the lobby's copy of the player's account after login and routes server replies into the UI
 * and other managers. init registers four message handlers: the login reply rebuilds
 * Global.userInfo, the area and recharge lists, the bag and friend data, then opens the hall and
 * fires follow-up requests. Account and currency replies patch single fields in Global.userInfo,
 * and an error reply becomes a localized popup whose button may start a recharge or shop request.
 * ExchangeManager is created on demand before each exchange request, and the lookups read only
 * lists filled by the login handler.
 */
using System.Collections.Generic;
using UnityEngine;

public class HallManager : Singleton<HallManager>
{
    /// <summary>
    /// AreaInfo.area_flags; ordinary areas send 0.
    /// </summary>
    public enum AreaFlag
    {
        /// <summary>
        /// The login handler compares area_flags with the literal 2 rather than this enum, so the
        /// two must stay equal for PVP areas to be split off.
        /// </summary>
        FAST_AREA = 1,
        PVP_AREA = 2,
    }

    //当用户信息变化时触发的事件
    public delegate void OnUserInfoChanged();
    /// <summary>
    /// Raised only from _recUserInfo, after money, coin, ticket and trumpet are overwritten, so
    /// subscribers read the new values; it stays null-checked because it may have no subscribers.
    /// </summary>
    public event OnUserInfoChanged onUserInfoChanged;

    //存储游戏区域信息及渠道充值信息
    public List<FishStructs.AreaInfo> listArea = new List<FishStructs.AreaInfo>();
    /// <summary>
    /// Holds the last login area whose area_flags was 2; such an area is never placed in listArea,
    /// so getArea and currentArea cannot return it.
    /// </summary>
    public FishStructs.AreaInfo challengeArea;
    [HideInInspector]
    public uint curArea;
    [HideInInspector]
    public List<FishStructs.RechargeInfo> rechargeList = new List<FishStructs.RechargeInfo>();

    #region Function

	protected override void init()
	{
		// Each handler receives the message id and raw bytes and parses them into its own
		// FishStructs response; registration order has no effect.
		MessageManager.register((int)MsgType.LOGIN_RESPONE, _recLogin);
		MessageManager.register((int)MsgType.ACCOUNT_RESPONE, _recAccount);
		MessageManager.register((int)MsgType.ERROR_CODE, _recError);
        MessageManager.register((int)MsgType.USER_CURRENCY_RESPONE, _recUserInfo);
	}

	/// <summary>
	/// Linear scan of listArea returning the first area whose id matches, or null if none does,
	/// including before any login has filled the list.
	/// </summary>
	public FishStructs.AreaInfo getArea(uint areaID)
	{
        foreach (FishStructs.AreaInfo _area in listArea)
        {
			if (_area.area_id == areaID)
				return _area;
		}
		return null;
	}
	
	/// <summary>
	/// Same scan as getArea but keyed on curArea; returns null when curArea names no area in
	/// listArea.
	/// </summary>
	public FishStructs.AreaInfo currentArea()
	{
        foreach (FishStructs.AreaInfo _area in listArea)
        {
			if (_area.area_id == curArea)
				return _area;
		}
		return null;
	}
	/// <summary>
	/// 金币和红包换成 元宝
	/// </summary>
	public void ReturnFishAndPay()
	{
		// If no ExchangeManager exists in the scene, one is created on a new GameObject before
		// ExchangeManager.instance is used below.
		ExchangeManager e = GameObject.FindObjectOfType<ExchangeManager>();
		if (e == null)
		{
			GameObject obj = new GameObject("_ExchangeManager");
			obj.AddComponent<ExchangeManager>();
		}
		Debug.LogError("Global.userInfo.coinGlobal.userInfo.coinGlobal.userInfo.coin11111111111111111111::::::::::::::" + Global.userInfo.coin);
		ExchangeManager.instance.reqExchangeBean(Global.userInfo.coin, Global.userInfo.ticket);
		// The handler is added after the request is sent and removes itself in _returnHall, so
		// each call to this method gets exactly one return to the hall.
		ExchangeManager.instance.onDrawWealth += _returnHall;
	}

	private void _returnHall()
	{
		// Unsubscribing first keeps later onDrawWealth events from repeating the return.
		ExchangeManager.instance.onDrawWealth -= _returnHall;
		sc.gameManager.ReturnHallFromFishAndPay();
	}

    private void _recLogin(int id, byte[] buff)
    {
        EventSystem.sendEvent((int)Global.GameEvent.LOGIN, null,0);
        // stones is carried over from the previous Global.userInfo, because the object is replaced
        // next and the login response does not supply it; on first login it starts at 0.
        uint stones = 0;
        if (Global.userInfo != null)
        {
            stones = Global.userInfo.stones;
        }
        Global.userInfo = new MainUserInfo();
        Global.userInfo.stones = stones;
        WaitWindow.instance.hide();
        FishStructs.LoginRespone csAll = new FishStructs.LoginRespone(buff);
        QWDebug.Log("***** MsgType.LOGIN_RESPONE ***** " + csAll.device_id);
        // Clears the pending login timeout as soon as the reply arrives.
        GameManager.instance.stopLoginTimeout();

        Global.userInfo.uin = csAll.uin;
        // The game switch is requested only if the control flag has not been fetched yet, while
        // the new control flag is requested on every login.
        if (!GameManager.instance.isGetControlFlag)
        {
            FlagManager.instance.reqGameSwitch();
        }
        FlagManager.instance.reqNewControlFlag();
        PlayerPrefs.DeleteKey("maxupdate");
        GameManager.instance.haveLogind = true;
        GameManager.instance.autoLogin = false;
        
        HallController.Instance.bg.gameObject.SetActive(false);
        string oper_action = "C002";
        string other = "&user=" + Global.userInfo.uin;
        UserOperator.sendOparation(oper_action, other);
        UserOperator.login(csAll.uin.ToString());
        Global.userInfo.device_id = csAll.device_id;
        Global.userInfo.account = csAll.account;
        Global.userInfo.source = csAll.source;
        Global.userInfo.nick = csAll.nick;
        Global.userInfo.money = csAll.money;
        Global.userInfo.coin = csAll.coin;
        Global.userInfo.ticket = csAll.ticket;
        Global.userInfo.pkgsize = csAll.pkgsize;
        Global.userInfo.signin = csAll.signin;
        Global.userInfo.bank_coin = csAll.bank_coin;
        Global.userInfo.phoneNumber = csAll.mobile;
        Global.userInfo.trumpet = csAll.trumpet;
        Global.userInfo.email = csAll.mail;
        Global.userInfo.vip = csAll.vip;
        Global.userInfo.total_recharge = csAll.total_recharge;
        Global.userInfo.newbie_flag = csAll.newbie_flag;

        // Cleared before refilling so a second login does not append duplicate entries; only
        // element 0's buy_flag is read later.
        rechargeList.Clear();
        csAll.recharge_list.ForEach(i =>
        {
            rechargeList.Add(i);
        });

        // Rebuilt on each login; an area with area_flags 2 goes to challengeArea and every other
        // area to listArea, so with flags [0, 2, 0] listArea gets entries 0 and 2 and
        // challengeArea entry 1, and if several have flag 2 the last one wins.
        listArea.Clear();
        int areaSize = csAll.area_list.Count;
		for(int i = 0; i < areaSize; i ++ )
		{
			if(csAll.area_list[i].area_flags != 2)
			{
				listArea.Add(csAll.area_list[i]);
			}
			else
			{
				challengeArea = csAll.area_list[i];
			}
		}

        MailPanel.Instance.clear();

        MailManager.instance.reqMailListRequest();
        FriendManager.instance.refreshFriend(csAll.friend_list);
        // The bag is emptied and refilled from pkg_list; the bag reminder is shown only when the
        // list is non-empty.
        BagManager.instance.Clear();
        int bagSize = csAll.pkg_list.Count;
        if (bagSize > 0)
        {
            GuideManager.instance.showBagRemind(true);
            for (int i = 0; i < bagSize; i++)
            {
                BagManager.instance.listItem.Add(csAll.pkg_list[i]);
            }
        }

        HallController.Instance.showHall();
        HallController.Instance.showLogin(false);
        HallWindow.Instance.SetMainUserData();
        AccountInfoManager.instance.queryRealNameAuthenticationFlag();
        RechargeManager.Instance.reqQueryVipRewardRequest();

        // Global.gameID is taken from the first ordinary area; with no ordinary areas it keeps its
        // old value.
        if (listArea.Count > 0)
        {
            Global.gameID = listArea[0].game_id;
            HallWindow.Instance.SetMainUserData();
        }

        NotifyWindow.instance.hideMessage();
        //请求大厅头像
        AccountInfoManager.instance.reqGetPlayerPicRequest(1, Global.userInfo.uin.ToString());
        //最近玩过的账户记录
        _saveResentlyAccount();
        // Must run after rechargeList is refilled above, because it reads rechargeList[0].
        this.showFirstRechargePanel();
        BroadcastManager.instance.resSystemBroadCastExCHANGE();
        this._sendLanguageTypeToServer();
		ExchangePanel.instance.clearItemPanel();
        DailyTaskManager.instance.requestTaskStatus();
        
        Global.VipInfoVipLevel = 1;
        
		PvpManager.instance.requestRoomStatusNew();
		DataCenter.getModule<DataActivity>().reqActivityListRequest();
		DataCenter.getModule<DataActivity>().reqQueryActivityInfoRequest();
        // Runs last, after the exchange and account state above is in place.
        this.reqGolds();
    }

    private void reqGolds()
    {

        // exchangeGolds must hold a decimal integer string or long.Parse throws; it is reset to
        // "0" right after, so the same amount is requested only once.
        long t = long.Parse(sc.gameManager.exchangeGolds);
        sc.gameManager.exchangeGolds = "0";
        // Same create-on-demand step as ReturnFishAndPay, so ExchangeManager.instance exists
        // before reqExchangeGold.
        ExchangeManager e = GameObject.FindObjectOfType<ExchangeManager>();
        if (e == null)
        {
            GameObject obj = new GameObject("_ExchangeManager");
            obj.AddComponent<ExchangeManager>();
        }
        ExchangeManager.instance.reqExchangeGold(t);
    }

    private void _sendLanguageTypeToServer()
    {
        // Sends the player's uin and the client's Global.language to the game server.
        FishStructs.LanguageVersionRequest req = new FishStructs.LanguageVersionRequest();
        req.uin = Global.userInfo.uin;
        req.language = Global.language;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void showFirstRechargePanel()
    {
        // With an empty recharge list the button is left in its current state; otherwise buy_flag
        // 0 hides it and any other value shows it.
        if (rechargeList.Count > 0)
        {
            if (HallManager.instance.rechargeList[0].buy_flag == 0)
            {
                HallWindow.Instance.btnFirstRecharge.SetActive(false);
            }
            else
            {
                HallWindow.Instance.btnFirstRecharge.SetActive(true);
            }
        }
    }

    private void _saveResentlyAccount()
    {
        // Stores the phone number as "Account" when present, else the account name; uin is always
        // stored.
        PlayerPrefs.SetString("uin", Global.userInfo.uin.ToString());
        if (!string.IsNullOrEmpty(Global.userInfo.phoneNumber))
            PlayerPrefs.SetString("Account", Global.userInfo.phoneNumber);
        else
            PlayerPrefs.SetString("Account", Global.userInfo.account);

        // For a tourist login the device id is saved under "Passwd", the account name is copied
        // into GameManager and the tourist flag is cleared; otherwise the entered password is
        // saved.
        if (GameManager.instance.isTorist)
        {
            PlayerPrefs.SetString("Passwd", GameManager.instance.device_id);
            GameManager.instance.account = Global.userInfo.account;
            GameManager.instance.isTorist = false;
        }
        else
        {
            PlayerPrefs.SetString("Passwd", GameManager.instance.psw);
        }
        // Clears the login account fields in GameManager after they have been persisted.
        GameManager.instance.setLoginAccount(string.Empty, string.Empty);
    }

    private void _recAccount(int id, byte[] buff)
    {
        // type 1 updates coin and the hall display, type 2 updates bank_coin and the storage
        // window if it is open; any other type is ignored.
        FishStructs.AccountRespone csAll = new FishStructs.AccountRespone(buff);
        switch(csAll.type)
        {
            case 1:
                Global.userInfo.coin = csAll.number;
                HallWindow.Instance.updatePlayerAccountInfo();
                break;
            case 2:
                Global.userInfo.bank_coin = csAll.number;
                if (StorageWindow.Instance != null)
                {
                    StorageWindow.Instance.setBankGoldLabel(csAll.number);
                }
                break;
            default:
                break;
        }
    }
	
	private void _recUserInfo(int id, byte[] buff)
	{
		// Overwrites only the four currency fields and leaves the rest of Global.userInfo
		// untouched.
		FishStructs.UserCurrencyRespone csAll = new FishStructs.UserCurrencyRespone(buff);
		QWDebug.Log("***** MsgType.USER_CURRENCY_RESPONE ***** " + csAll.uin + " " + csAll.money + " " + csAll.coin + " " + csAll.ticket + " " + csAll.trumpet); 
		Global.userInfo.money = csAll.money;
        Global.userInfo.coin = csAll.coin;
        Global.userInfo.ticket = csAll.ticket;
        Global.userInfo.trumpet = csAll.trumpet;

		DebugProcess.addLog("_recUserInfo_recUserInfo_recUserInfo______________"+Global.userInfo.coin);
		if(onUserInfoChanged!=null)
		{
			onUserInfoChanged();
		}
	}

	private void _recError(int id, byte[] buff)
	{
		// Any waiting indicator is hidden first, whatever the error code.
		WaitWindow.instance.hide();
		FishStructs.ErrorRespone csAll = new FishStructs.ErrorRespone(buff);
        string str = string.Empty;
        // Each known code maps to a localization key; 210 uses CoinNotEnough and any unlisted code
        // falls back to Error_000.
        switch (csAll.error_code)
        {
            case 101:
                str = LanguageMgr.getValue("Error_101");
                break;
            case 102:
                str = LanguageMgr.getValue("Error_102");
                break;
            case 103:
                str = LanguageMgr.getValue("Error_103");
                break;
            case 104:
                str = LanguageMgr.getValue("Error_104");
                break;
            case 105:
                str = LanguageMgr.getValue("Error_105");//账户名重复
                break;
            case 106:
                str = LanguageMgr.getValue("Error_106");
                break;
            case 107:
                str = LanguageMgr.getValue("Error_107");//密码不符合系统规范
                break;
            case 108:
                str = LanguageMgr.getValue("Error_108");
                break;
            case 109:
                str = LanguageMgr.getValue("Error_109");//新密码不符合系统规范
                break;
            case 110:
                str = LanguageMgr.getValue("Error_110");
                break;
            case 111:
                str = LanguageMgr.getValue("Error_111");
                break;
            case 112:
                str = LanguageMgr.getValue("Error_112");
                break;
            case 113:
                str = LanguageMgr.getValue("Error_113");
                break;
            case 114:
                str = LanguageMgr.getValue("Error_114");
                break;
            case 115:
                str = LanguageMgr.getValue("Error_115");
                break;
            case 116:
                str = LanguageMgr.getValue("Error_116");
                break;
            case 117:
                str = LanguageMgr.getValue("Error_117");
                break;
            case 118:
                str = LanguageMgr.getValue("Error_118");
                break;
            case 119:
                str = LanguageMgr.getValue("Error_119");
                break;
            case 120:
                str = LanguageMgr.getValue("Error_120");
                break;
            case 121:
                str = LanguageMgr.getValue("Error_121");
                break;
            case 122:
                str = LanguageMgr.getValue("Error_122");
                break;
            case 124:
                str = LanguageMgr.getValue("Error_124");
                break;
            case 125:
                str = LanguageMgr.getValue("Error_125");
                break;
            case 127:
                str = LanguageMgr.getValue("Error_127");
                break;
            case 128:
                str = LanguageMgr.getValue("Error_128");
                break;
            case 201:
                str = LanguageMgr.getValue("Error_201");
                break;
            case 202:
                str = LanguageMgr.getValue("Error_202");
                break;
            case 203:
                str = LanguageMgr.getValue("Error_203");
                break;
            case 204:
                str = LanguageMgr.getValue("Error_204");
                break;
            case 205:
                str = LanguageMgr.getValue("Error_205");
                break;
            case 206:
                str = LanguageMgr.getValue("Error_206");
                break;
            case 207:
                str = LanguageMgr.getValue("Error_207");
                break;
            case 208:
                str = LanguageMgr.getValue("Error_208");
                break;
            case 130:
                str = LanguageMgr.getValue("Error_130");
                break;
            case 210:
                str = LanguageMgr.getValue("CoinNotEnough");
                break;
            default:
                str = LanguageMgr.getValue("Error_000");
                break;
        }

		//字有点长变七位了，换一个弹框
		if(csAll.error_code == 102)
        {
			// 102 opens a mode-2 popup whose callback is _rechargeMoney.
			NotifyWindow.instance.showMessage(str, 2, _rechargeMoney, false);
		}
		else if(csAll.error_code == 103)
		{
			// 103 shows its popup only outside a scene or when the game window's gameType is not
			// 1; otherwise the error is dropped without a message.
			if(!SceneManager.instance.isInScene() || GameWindow.Instance.gameType != 1)
			{
				NotifyWindow.instance.showMessage(str, 2, rechargeGold, false);
			}
		}
        else if (csAll.error_code == 104)
        {
            NotifyWindow.instance.showMessage(str, 1, null, false);
        }
        else if (csAll.error_code == 205)
        {
            NotifyWindow.instance.showMessage(str, 1, null, false);
        }
        else if (csAll.error_code == 210)
        {
            // 210 opens a mode-2 popup whose callback requests the shop list.
            NotifyWindow.instance.showMessage(str, 2, () => {
                ShopManager.instance.reqShopList(ShopListRequestType.Shop);
            }, false);
        }
        else
        {
            // Every other code, 104 and 205 included, shows a plain mode-1 popup with no callback.
            NotifyWindow.instance.showMessage(str, 1, null, false);
        }
	}

    /// <summary>
    /// Does nothing when rechargeList is empty; buy_flag 0 on the first entry opens shop tab 0, any
    /// other value opens the first-recharge window.
    /// </summary>
    public void rechargeGold()
    {
		if(rechargeList.Count > 0)
		{
			if(HallManager.instance.rechargeList[0].buy_flag == 0)
			{
				ShopPanel.Instance.switchToggle(0);
			}
			else
			{
				HallController.Instance.ChangeWindow(HallSunWin.FirstRecharge);
			}
		}
    }

    private void _rechargeMoney()
    {
        if (rechargeList.Count > 0)
        {
            // Runs only when recharge info came with login; the price id may be 0 when nothing
            // matches.
            int price_id = this.getClosestPriceByGold();
            RechargeManager.Instance.reqRechargeCheck(price_id);
        }
    }


    /// <summary>
    /// 按钻石数量匹配价格
    /// </summary>
    /// <returns></returns>
    private int getClosestPriceByGold()
    {
        // The local rechargeList here is DataManager's list and hides the HallManager field of the
        // same name.
        List<FishStructs.ShopInfo> shopList = ShopManager.instance.shopInfoList;
        List<RechargeData> rechargeList = DataManager.instance.rechargeList;

        uint matchDiamondPrice = 0;
        uint goldId = ShopManager.instance.itemID;
        int match_recharge_index = 0;
        // Only recharge amounts less than 1000 above the diamond price can match; if none does, 0
        // is returned.
        int min_difference = 1000;
        for (int i = 0, len = shopList.Count; i < len; i++)
        {
            // Takes the price of the first shop entry that is the current item with currency 1; if
            // none exists the price stays 0.
            if (shopList[i].item_typeid == goldId
                && shopList[i].currency == 1)
            {
                matchDiamondPrice = shopList[i].price;
                break;
            }
        }

        for (int i = 0, len = rechargeList.Count; i < len; i++)
        {
            // Picks the smallest money that is not below the price and returns that entry's price
            // field; for price 600 and money 500, 648 and 1000, 500 is too low, 648 gives
            // difference 48, and 1000 gives 400, which is not smaller, so 648's price is returned.
            if (rechargeList[i].money >= matchDiamondPrice
                && min_difference > (rechargeList[i].money - matchDiamondPrice))
            {
                min_difference = rechargeList[i].money - (int)matchDiamondPrice;
                match_recharge_index = rechargeList[i].price;
            }
        }
        return match_recharge_index;
    }

    private void _rechargeTrumpet()
    {
        // Opens shop tab 2.
        ShopPanel.Instance.switchToggle(2);   
    }

    private void _switchToGame()
    {
        // Enters an area through RoomManager with arguments 4 and 2, then switches the hall to the
        // Challenge window.
        RoomManager.instance.enterArea(4, 2);
        HallController.Instance.ChangeWindow(HallSunWin.Challenge);
    }

    #endregion
}
