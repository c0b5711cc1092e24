/*
 * Keeps feature toggles in GameManager.flagList, a table from flagStatus values to server-supplied
 * ints. The request methods send the client's channel, source and version to the game or update
 * server. The two handlers registered in init rebuild flagList from a response's id/flag pairs and
 * save the LOGO entry to PlayerPrefs. SwitchFlag answers whether a feature is on, and isShowLogo
 * reads the saved value so it keeps working before any response arrives.
 */
using UnityEngine;
using FishStructs;

/// <summary>
/// 管控管理器
/// </summary>
public class FlagManager : Singleton<FlagManager>
{
    /// <summary>
    /// 快关控制枚举
    /// </summary>
    public enum flagStatus
    {
        /// <summary>
        /// These numbers are the keys the server's id fields are matched against in flagList, so
        /// changing a value makes that feature read a different server entry.
        /// </summary>
        ACTIVIRY_BUTTON = 1100,//活动按钮
        ACTIVITY_TICKET_TOGGLE = 1101,//话费活动开关
        SHARE_TOGGLE = 1102,//分享有礼开关
        CDKey_TOGGLE = 1103,//兑换码开关
        SHOP_BUTTON = 1200,//商城按钮
        SHOP_GOLD_TOGGLE = 1201,//金币商城
        SHOP_DIAMOND_TOGGLE = 1202,//钻石商城
        IOS_CHARGE_TYPE = 1203,//苹果支付类型 1沙盒 0生产
        TOPPANEL_TICKET = 1300,//话费按钮
        TICKET_ADD = 1301,//话费+
        RANK_BUTTON = 1400,//排行榜按钮
        RANK_TICKET_TOGGLE = 1401,//话费排行开关
        EXCHANGE_BUTTON = 1500,//兑换按钮
        FISHING_MAN_BUTTON = 1600,//周历按钮
        ATHLETICS_BUTTON = 1700,//竞技按钮
        ATHLETICS_BUTTON_NEW = 17000,//竞技按钮重制版本
        ATHLETICS_FISH_MAN = 1701,//渔夫
        ATHLETICS_GAME = 1702,//渔场
        ATHLETICS_FISH_LOW = 1703,//初级渔场
        ATHLETICS_FISH_MIDDLE = 1704,//中级渔场
        ATHLETICS_FISH_HIGH = 1705,//高级渔场
        ATHLETICS_GAME_GOLD = 1706,//金币赛
        ATHLETICS_GAME_LITTLE_TICKET = 1707,//小话费赛
        ATHLETICS_GAME_LARGE_TICKET = 1708,//大话费赛
        VIP_BUTTON = 1800,//vip按钮
        TOPPANEL_DIAMOND = 1900,//钻石按钮
        BAG_BUTTON = 2000,//道具按钮
        MAIL_BUTTON = 2100,//邮箱按钮
        SHARE_QQ = 2200,//QQ分享按钮
        SHARE_QQZONE = 2201,//QQ空间分享按钮
        SHARE_WECHAT = 2202,//微信分享按钮
        SHARE_FRIEND = 2203,//微信朋友圈分享按钮
        SHARE_SINA = 2204,//新浪微博分享按钮
        SHARE_MOBILE = 2205,//短信分享按钮
        SPRING_FESTIVAL = 2300,//新春活动气泡
        CHANGE_ACCOUNT = 2400,//账号转移
        CHAT_BUTTON = 2500,//聊天按钮
        TICKET_FISH = 2600,//话费鱼
        ONLINE_GIFT = 2700,//领取金币开关
        HALL_SWITCH = 2800, //进入大厅开关
        ITEM_SWITCH = 2900, //道具开关
        BULLET_SWITCH = 3000, //子弹开关
        CHECK_IN = 3100, //每日签到
        DAILY_TASK = 3200, //每日任务 (-1 首次进入×)
        VIP_PACKAGE = 3300, //vip 礼包 (-1 首次进入×)
        LOGO = 3400, //qq图片开关
    }

    protected override void init()
    {
        // Both responses feed the same flagList. Whichever handler runs last decides the current
        // flags.
        MessageManager.register((int)PROTO_CMD.UPDATE_CONTROL_RES, _recGameSwitchRespone);//快关切换响应
        MessageManager.register((int)PROTO_CMD.AREA_CONTROL_RES, _recSwitch);//地区检查控制响应
    }

    private void _recGameSwitchRespone(int id, byte[] buff)
    {
        GameSvrSwitchRespone respone = new GameSvrSwitchRespone(buff);
        // An empty response returns before Clear, so the previous flags stay in effect.
        if (respone.data.Count == 0)return;
        // The table is cleared and rebuilt, so any flag missing from the response becomes off in
        // SwitchFlag. If an id appears twice, the later entry wins, because the indexer overwrites
        // it.
        GameManager.flagList.Clear();
        for (int i = 0; i < respone.data.Count;i++ ) {
            GameManager.flagList[(int)respone.data[i].id] = (int)respone.data[i].flag;
        }
        // The logo flag is saved before the UI refresh so the panels redraw against the new table.
        setLogo();
        GameManager.instance.refreshUI();
        BottmPanel.instance.refreshUI();
    }

    //发送快关切换请求
    public void reqGameSwitch()
    {
        GameSvrSwitchRequest request = new GameSvrSwitchRequest();
        request.channel = Global.channel;
        request.source = (uint)Global.source;
        request.version = (uint)Global.verCode;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    //发送地区检查控制
    public void reqSwitch()
    {
        UpdateSvrSwitchRequest request = new UpdateSvrSwitchRequest();
        request.channel = Global.channel;
        request.source = (uint)Global.source;
        request.version = (uint)Global.verCode;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.UPDATE_SERVER);
    }

    private void _recSwitch(int id, byte[] buff)
    {
        UpdateSvrSwitchRespone respone = new global::FishStructs.UpdateSvrSwitchRespone(buff);
        if (respone.data.Count == 0)return;
        // This handler rebuilds the table the same way but does not refresh any UI. It marks
        // isGetControlFlag only when the response held data.
        GameManager.flagList.Clear();
        GameManager.instance.isGetControlFlag = true;
        for (int i = 0; i < respone.data.Count; i++)
        {
            GameManager.flagList[(int)respone.data[i].id] = (int)respone.data[i].flag;
        }
        setLogo();
    }

    //是否开关控制
    public bool SwitchFlag(flagStatus type)
    {
        // TICKET_FISH is reported as on whatever flagList holds.
        if (flagStatus.TICKET_FISH == type) //话费鱼开关默认展示暂时隐藏20150304
        {
            return true;
        }
        else
       {
           // A flag is on only if its key is present with value exactly 1. For example, with
           // {1200:1, 1300:0}, SHOP_BUTTON is true, TOPPANEL_TICKET is false, and RANK_BUTTON
           // (absent) is false.
           if (GameManager.flagList.ContainsKey((int)type)&&GameManager.flagList[(int)type] == 1)return true;
       }
       return false;
    }



    /// <summary>
    /// Saves the LOGO flag under "logFlag" so it lasts across sessions. If LOGO is missing, an
    /// error is logged and the saved value is left unchanged.
    /// </summary>
    private void setLogo()
   {
       if (GameManager.flagList.ContainsKey((int)flagStatus.LOGO))
       {
           PlayerPrefs.SetInt("logFlag",GameManager.flagList[(int)flagStatus.LOGO]);
       }
       else
       {
           DebugProcess.addError("快关标志位不存在" + flagStatus.LOGO);
       }
   }

    public bool isShowLogo()
   {
       // With nothing saved, the default 0 means the logo stays hidden until a response sets LOGO
       // to 1.
       return PlayerPrefs.GetInt("logFlag",0) == 1;
   }

    /// <summary>
    /// 请求新管控信息
    /// </summary>
    public void reqNewControlFlag()
   {
       // Unlike the other two requests, this one also carries the user's uin, so Global.userInfo
       // must already be set.
       FunctionLimitRequest request = new FunctionLimitRequest();
       request.uin = Global.userInfo.uin;
       request.channel = Global.channel;
       request.source = (uint)Global.source;
       request.version = (uint)Global.verCode;
       NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);

   }

}
