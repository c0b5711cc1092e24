/*
 * Keeps a cached copy of the player's gold, ticket and bean balances and runs three request and
 * reply exchanges with the game server: querying the balance, drawing beans out as gold, and
 * depositing gold back as beans. Each req method fills a request with the current user's uin,
 * sends it and shows a wait window of up to ten seconds. The matching handler is registered by
 * message id in init during Awake. It hides that window and decodes the reply. On result 0 it
 * copies the returned amounts into the cached fields and into Global.userInfo, then refreshes the
 * hall. Non-zero results become a message built from ret_msg or getErrMsg and shown in
 * NotifyWindow.
 */
using UnityEngine;
using FishStructs;

/*
功能: 兑换管理器,相关数据缓存
*/
public class ExchangeManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the most recently awakened component; other code reaches the balances and
    /// request methods through it.
    /// </summary>
    public static ExchangeManager instance = null;

    void Awake()
    {
        instance = this;
        // Handlers are registered here, so replies can only be routed to this component after it
        // has awakened.
        init();
    }

    /*
    * 查询玩家账户余额时的回调
    * 参数 bean:玩家大厅金豆
    */
    public delegate void OnAccountRec(uint bean);

    public delegate void OnDrawInWealth();

    public delegate void OnDrawWealth();

    public event OnAccountRec onUserInfoChanged = null;

    /// <summary>
    /// Raised at the start of every deposit reply, before its result is checked, so listeners fire
    /// on success and on failure.
    /// </summary>
    public event OnDrawWealth onDrawWealth;

    /// <summary>
    /// Raised through ExchangeSucced whenever a draw reply arrives.
    /// </summary>
    public event OnDrawInWealth onDrawInWealth;

    long _gold = 0;     //金币额度

    long _ticket = 0;   //渔券额度

    long _bean = 0;     //大厅金豆

    public long Gold { get { return _gold; } }

    public long Ticket { get { return _ticket; } }

    public long Bean { get { return _bean; } }

    protected void init()
    {
        // Each id routes one server reply to its handler: 110332 to the deposit handler, 110331 to
        // the draw handler and 110330 to the query handler.
        MessageManager.register(110332, _onDepositWealthRespone);
        MessageManager.register(110331, _onDrawWealthRespone);
        MessageManager.register(110330, _onQueryWealthRespone);
    }

    /// <summary>
    /// 请求查询账户余额
    /// </summary>
    public void reqQueryAccount()
    {
        Query3rdWealthRequest msg = new Query3rdWealthRequest();
        msg.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        // The wait window stays up until the query handler hides it or ten seconds pass.
        WaitWindow.instance.showWaitWindow(10f, null);
    }

    private void _onQueryWealthRespone(int id, byte[] buff)
    {
        Query3rdWealthRespone msg = new Query3rdWealthRespone(buff);
        WaitWindow.instance.hide();
        DebugProcess.addLog("查询结果:" + msg.result + "  bean:" + msg.coin + "  ticket:" + msg.ticket);
        if (msg.result == 0)
        {
            _ticket = msg.ticket;
            // A negative coin value is clamped, so -5 leaves _bean at 0; a query never changes
            // _gold.
            if (msg.coin >= 0)
                _bean = msg.coin;
            else
                _bean = 0;
            // The room list is shown only when the player already holds coin; with zero coin
            // nothing further happens.
            if (Global.userInfo.coin <= 0)
            {

            }
            else
            {
                HallWindow.Instance.ShowRoomList();
            }
        }
        else
        {
            NotifyWindow.instance.showMessage("暂时无法获取数据", 1, null, false);
        }
    }

    /// <summary>
    /// 请求金豆兑换金币
    /// </summary>
    /// <param name="gold">兑换的金币</param>
    public void reqExchangeGold(long gold)
    {
        Draw3rdWealthRequest msg = new Draw3rdWealthRequest();
        Debug.LogWarning(Global.userInfo.uin);
        msg.uin = Global.userInfo.uin;
        // The requested gold is sent as coin with a zero ticket amount.
        msg.coin = gold;
        msg.ticket = 0;
        DebugProcess.addLog("DrawWealthRequest, gold = " + gold);
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);

        Debug.LogWarning("reqExchangeGold_________________________" + gold);
        WaitWindow.instance.showWaitWindow(10f, null);
    }

    public void ExchangeSucced()
    {
        isDrawSuccess = true;
        if (onDrawInWealth != null)
        {
            onDrawInWealth();

        }
    }

    /// <summary>
    /// Set to true by ExchangeSucced; nothing in this class resets it.
    /// </summary>
    public bool isDrawSuccess = false;

    private void _onDrawWealthRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        Draw3rdWealthRespone msg = new Draw3rdWealthRespone(buff);
        // Called before the result is checked, so isDrawSuccess turns true and onDrawInWealth
        // fires for every draw reply.
        ExchangeSucced();
        Debug.Log("_onDrawWealthRespone:" + msg.result);
        if (msg.result != 0)
        {
            string strMessage = string.Empty;
            // Result 8 shows the server's ret_msg text as it is; every other code goes through
            // getErrMsg.
            if (msg.result == 8)
            {
                if (!string.IsNullOrEmpty(msg.ret_msg))
                    strMessage = string.Format("兑换失败\n\n{0}", msg.ret_msg);
                else
                    strMessage = string.Format("兑换失败\n\n{0}", string.Empty);
            }
            else
                strMessage = string.Format("兑换失败\n\n{0}",
                getErrMsg(msg.result, msg.ret_msg));
            sc.gameManager.ExchangeFishFailed();
            // Dismissing the failure message calls returnHall, which leaves the fishing game.
            NotifyWindow.instance.showMessage(strMessage, 1, returnHall, false);
        }
        else
        {
            _gold = msg.coin;
            _ticket = msg.ticket;
            _bean = msg.leftCoin;
            // The long balances are narrowed to uint for the shared user info.
            Global.userInfo.coin = (uint)_gold;
            Global.userInfo.ticket = (uint)_ticket;
            DebugProcess.addLog("代出结果:" + msg.result + "  gold:" + msg.coin + "  ticket:" + msg.ticket + "  剩余金豆:" + msg.leftCoin);
            Debug.Log("代出结果:" + msg.result + "  gold:" + msg.coin + "  ticket:" + msg.ticket + "  剩余金豆:" + msg.leftCoin);

            Global.userInfo.coin = (uint)_gold;
            Global.userInfo.ticket = (uint)_ticket;
            // Inside a game only the cached values change; the hall display is refreshed only
            // outside a game.
            if (SceneManager.instance.IsInGame)
            {
                return;
            }
            else
            {
                HallWindow.Instance.updatePlayerAccountInfo();
            }
        }
    }

    private void returnHall()
    {
        sc.gameManager.ReturnHallFromFish();
    }

    /// <summary>
    /// 金币兑换豆子
    /// </summary>
    /// <param name="bean">分数</param>
    /// <param name="ticket">门票</param>
    public void reqExchangeBean(uint bean, uint ticket = 0)
    {
        Deposit3rdWealthRequest msg = new Deposit3rdWealthRequest();
        msg.uin = Global.userInfo.uin;
        msg.coin = bean;
        msg.ticket = ticket;
        DebugProcess.addLog("DepositWealthRequest, bean = " + bean);
        Debug.Log("DepositWealthRequest, bean = " + bean);
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
        WaitWindow.instance.showWaitWindow(10f, null);
    }

    private void _onDepositWealthRespone(int id, byte[] buff)
    {
        Deposit3rdWealthRespone msg = new Deposit3rdWealthRespone(buff);
        WaitWindow.instance.hide();
        DebugProcess.addLog("代入结果:" + msg.result + "  gold:" + msg.coin + "  ticket:" + msg.ticket + "  剩余金豆:" + msg.leftCoin);
        Debug.Log("代入结果:" + msg.result + "  gold:" + msg.coin + "  ticket:" + msg.ticket + "  剩余金豆:" + msg.leftCoin);
        if (onDrawWealth != null)
            onDrawWealth();
        if (msg.result == 0)
        {
            _gold = msg.coin;
            _ticket = msg.ticket;
            _bean = msg.leftCoin;

            Global.userInfo.coin = (uint)msg.coin;
            Global.userInfo.ticket = (uint)msg.ticket;

            HallWindow.Instance.updatePlayerAccountInfo();
        }
        else
        {
            WaitWindow.instance.hide();

            string str = string.Empty;
            if (msg.result == 8)
            {
                if (!string.IsNullOrEmpty(msg.ret_msg))
                    str = string.Format("兑换失败\n\n{0},确认退出？",
                    msg.ret_msg);
                else
                    str = string.Format("兑换失败,确认退出？");
                // Every failed deposit ends in a two-button prompt whose confirm handler quits the
                // application.
                NotifyWindow.instance.showMessage(str, 2, confirm, false);
            }
            else
            {
                str = string.Format("兑换失败\n\n{0},确认退出？",
                getErrMsg(msg.result, msg.ret_msg));
                NotifyWindow.instance.showMessage(str, 2, confirm, false);
            }
        }
    }


    public void confirm()
    {
        Application.Quit();
    }

    /// <summary>
    /// 转换失败的原因
    /// </summary>
    /// <param name="code"></param>
    /// <param name="strMsg"></param>
    /// <returns></returns>
    private string getErrMsg(int code, string strMsg = null)
    {
        string err = string.Empty;
        switch (code)
        {
            case 2://超额度
                if (!string.IsNullOrEmpty(strMsg))
                {
                    // For code 2, strMsg is read as a gold amount and shown in units of ten
                    // thousand using integer division. For example, "250000" gives 25. A
                    // non-numeric string makes long.Parse throw.
                    long limit = long.Parse(strMsg);
                    err = string.Format("每日可兑换额度上限为{0}万金币，若超出请明日再行兑换", limit / 10000);
                }
                else
                    err = string.Format("您兑换金币数量超出额度上限");
                break;
            case 9:
                err = string.Format("兑换数量不符合要求，请重试");
                break;
            // Every code other than 2 and 9 gets the same generic text.
            default:
                err = "数据异常,请退出重试"; 
                break;
        }
        return err;
    }
}
