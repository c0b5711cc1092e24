/*
 * Drives the payment and VIP-gift flows against the game server. A recharge starts with a check
 * request that remembers the item in payItem. The check reply hands payItem to NewPayManager, and
 * a later recharge reply copies the new balances into Global.userInfo and refreshes the hall and
 * recharge UI. VIP gifts go through a status query that fills Global.vipList, a yes/no prompt
 * priced from DataManager, and a purchase reply. That reply either confirms the gift or offers a
 * jump into a game when tickets are short.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plain description of one payable item; type holds a platform code, as the check reply fills it
/// from PlatformType.SMS.
/// </summary>
public class RechargeItem
{ 
    public uint id ;
    public int price ;
    public bool isVip;
    public int type;

    public RechargeItem()
    {
    }
    public RechargeItem(uint theid, int theprice, int theType, bool theVip = false)
    {
        id = theid;
        price = theprice;
        isVip = theVip;
        type = theType;
    }
}

public class RechargeManager : MonoBehaviour 
{

    public delegate void OnVipLevelChanged();

    private static RechargeManager instance;
    public static RechargeManager Instance
    {
        get
        {
            return instance;
        }
    }

    public RechargeData rechargeData;
    public FishStructs.ShopInfo rechargeItem;
    public int rechargeType;
    public List<FishStructs.VipRewardInfo> vipGiftList = new List<FishStructs.VipRewardInfo>();
    /// <summary>
    /// The item of the recharge in progress; both check replies pay whatever it holds when they
    /// run, so a new request replaces the pending item.
    /// </summary>
    public RechargeItem payItem;

    private enum CODE
    {
        PURCHASE_SUCCESS = 1,
        TICKET_NOT_ENOUGH = 2
    }

    private enum CURRENCY
    {
        DIAMOND = 1,
        GOLD = 2,
        TICKET = 3
    }
    private void Start()
    {
        // Registers one handler for each server reply this class serves: 110069 and 110369 are the
        // two check replies, 110064 is the recharge result.
        instance = this;
        MessageManager.register(110064, _recRechargeRespone);
        MessageManager.register(110069, _recRechargeCheckRespone);
        MessageManager.register(110067, _recVipRewardStatusRespone);
        MessageManager.register(110065, _recPurchaseVipGift);
        MessageManager.register(110369, _recRechargeCheckEx);
    }

    public void reqRechargeCheck(RechargeItem item)
    {
        payItem = item;
        WaitWindow.instance.showWaitWindow(20);
        FishStructs.RechargeCheckRequest req = new FishStructs.RechargeCheckRequest();
        req.uin = Global.userInfo.uin;
        // Only the price goes to the server, as uint money; the item itself stays local in
        // payItem.
        req.money = (uint)item.price;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    public void reqRechargeCheck(int money)
    {
        // With no pay item, the check's answer pays for the rechargeData the caller sets.
        reqRechargeCheck(new RechargeItem(0, money, 1));
        // Clearing after the send makes the reply handler build the item from rechargeData.ID and
        // the server's money instead.
        payItem = null;
    }

    void _recRechargeCheckRespone(int id, byte[] buff)
    {
        FishStructs.RechargeCheckRespone msg = new FishStructs.RechargeCheckRespone(buff);
        QWDebug.Log("***** MsgType.RECHARGE_CHECK_RESPONE ***** " + msg.money);
        if (payItem == null)
        {
            // Example: after reqRechargeCheck(6), payItem is null, so the reply pays an SMS item
            // with id rechargeData.ID and price msg.money.
            payItem = new RechargeItem((uint)rechargeData.ID, (int)msg.money, (int)PlatformType.SMS, false);
        }
        SingletonMonoBehavior<NewPayManager>.instance.pay(payItem);
    }

    public void reqRechargeCheckEx(RechargeItem item)
    {
        payItem = item;
        WaitWindow.instance.showWaitWindow(20);
        FishStructs.RechargeCheckExRequest req = new FishStructs.RechargeCheckExRequest();
        req.uin = Global.userInfo.uin;
        req.recharge_id = item.id;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    void _recRechargeCheckEx(int id, byte[] buff)
    {
        FishStructs.RechargeCheckExRespone msg = new FishStructs.RechargeCheckExRespone(buff);
        // The reply is parsed, but only payItem.price is logged; payment uses the stored item, so
        // reqRechargeCheckEx must have set payItem first.
        QWDebug.Log("***** MsgType.RECHARGE_CHECKEX_RESPONE ***** " + payItem.price);

        SingletonMonoBehavior<NewPayManager>.instance.pay(payItem);
    }

    void _recRechargeRespone(int id, byte[] buff)
    {
        FishStructs.RechargeRespone msg = new FishStructs.RechargeRespone(buff);




        QWDebug.Log("***** MsgType.RECHARGE_RESPONE ***** " + msg.recharge_rmb + " " + msg.recharge_money);
        DebugProcess.addLog("***** MsgType.RECHARGE_RESPONE ***** " + msg.recharge_rmb + " " + msg.recharge_money + " " + msg.money + " " + msg.coin);
        // Analytics run inside a catch-all, so a failure there does not stop the balance update
        // below.
        try
        {
            string code = "D005";
            string parms = "&paychannel=" + SingletonMonoBehavior<NewPayManager>.instance.thisChannel + "&credit=" + msg.recharge_rmb;
            UserOperator.sendOparation(code, parms);
            UserOperator.paySuccess(msg.recharge_rmb.ToString());

        }
        catch (System.Exception)
        {
        }
       

        Global.userInfo.total_recharge = (double)msg.total_recharge;
        Global.userInfo.vip = (uint)msg.vip;
        Global.userInfo.money = (uint)msg.money;
        Global.userInfo.coin = (uint)msg.coin;
        Global.userInfo.ticket = (uint) msg.ticket;
        HallWindow.Instance.SetMainUserData();

        RechargePanel.Instance.updateShow();

        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130360));

        DebugProcess.addLog("Now UserInfo: " + Global.userInfo.coin + " " + Global.userInfo.money);
    }

    #region vip gift
    public void reqQueryVipRewardRequest()
    {
        FishStructs.QueryVipRewardRequest req = new FishStructs.QueryVipRewardRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    void _recVipRewardStatusRespone(int id, byte[] buff)
    {
        FishStructs.VipRewardRespone msg = new FishStructs.VipRewardRespone(buff);

        // Upsert by level: a level already in Global.vipList takes the new status, levels missing
        // from the reply keep their old one, and a level repeated within one reply ends with its
        // last status.
        for (int i = 0; i < msg.vip_reward_list.Count; ++i)
        {
            if (Global.vipList.ContainsKey((int)msg.vip_reward_list[i].vip_level) == false)
            {
                Global.vipList.Add((int)msg.vip_reward_list[i].vip_level, (int)msg.vip_reward_list[i].status);
            }
            else
            {
                Global.vipList[(int)msg.vip_reward_list[i].vip_level] = (int)msg.vip_reward_list[i].status;
            }
        }                                   
    }
    #region purchase vip gift
    public void purchaseNotifyWindow()
    {
        int vipLevel = Global.VipInfoVipLevel;
        VipDataGift data = Singleton<DataManager>.instance.getVipItem(vipLevel);

        // Example: PRICE 100 and DISCOUNT 20 show 80 in the prompt.
        int price = data.PRICE - data.DISCOUNT;

        string notifyMsg = getPurchaseNotifyMsg(data.CURRENCY, price, vipLevel);
        // Only a yes answer sends the purchase request, for the level read from
        // Global.VipInfoVipLevel at that moment.
        NotifyWindow.instance.showMessage(notifyMsg, NotifyType.yesNo, reqPurchaseVipGift);
    }

    string getPurchaseNotifyMsg(int type, int price, int vipLevel)
    {
        // A currency code outside the three known ones returns an empty message.
        string msg = string.Empty;
        if (type == (int)CURRENCY.TICKET)
        {
            msg = string.Format(LanguageMgr.getValue(140885), price, LanguageMgr.getValue(130045), vipLevel);
        }
        else if (type == (int)CURRENCY.GOLD)
        {
            msg = string.Format(LanguageMgr.getValue(140885), price, LanguageMgr.getValue(130044), vipLevel);
        }
        else if (type == (int)CURRENCY.DIAMOND)
        {
            msg = string.Format(LanguageMgr.getValue(140885), price, LanguageMgr.getValue(130046), vipLevel);
        }
        return msg;
    }

    public void reqPurchaseVipGift()
    {
        FishStructs.ReceiveVipRewardRequest req = new FishStructs.ReceiveVipRewardRequest();
        req.uin = Global.userInfo.uin;
        req.vip_level = (uint)Global.VipInfoVipLevel;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    void _recPurchaseVipGift(int id, byte[] buff)
    {
        FishStructs.ReceiveVipRewardRespone msg = new FishStructs.ReceiveVipRewardRespone(buff);
        // Results other than 1 and 2 produce no UI response.
        if (msg.result == (uint)CODE.PURCHASE_SUCCESS)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(140886), NotifyType.confirm, 
                delegate() { VipInfoWidget.instance.showVipRewardButton(Global.VipInfoVipLevel, false); });                                      
            // Runs right after the notice is shown; the reward button hides only once the player
            // confirms.
            VipGift.Instance.show(false); // close purchase window
        }
        else if (msg.result == (uint)CODE.TICKET_NOT_ENOUGH)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(140888), NotifyType.yesNo, EnterGame);
        }
    }
    private void EnterGame()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Hall);
        // Invoke finds fastEnterGame by its name string, so a rename must update this call too;
        // the fast-enter request goes out 0.5 s after the window change.
        this.Invoke("fastEnterGame", 0.5f);
    }
    void fastEnterGame()
    {
        Singleton<RoomManager>.instance._reqFastEnterRoom();
    }

    #endregion



    #endregion
}
