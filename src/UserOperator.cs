/*
 * Reports user steps to a statistics server by building a query URL from the identity fields in
 * Global, a step code and an extra query string, then handing it to NGUITools.OpenURL inside a
 * coroutine hosted by GameManager. The remaining methods are event hooks: several are empty,
 * others forward a fixed event name to onEvent or eventBeforeLogin, and startPay also sends a step
 * request.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class UserOperator
{
    private static System.Text.StringBuilder s_sbBase = new StringBuilder();

    private static IEnumerator sendOparationToSvr(string step, string extra)
    {
        // One static builder is shared by all calls; it is reset here and the whole URL is read
        // before the yield, and since coroutines run on the main thread no two calls interleave in
        // between.
        s_sbBase.Length = 0;
        string imei = Global.imei;
        string uin = Global.userInfo.uin.ToString();
        string ver = Global.version.ToString();
        string src = Global.source.ToString();
        string channel = Global.channel;

        // The reported version is the larger of the two: version 3 with verCode 5 sends 5.
        if (Global.version < Global.verCode)
        {
            ver = Global.verCode.ToString();
        }

        // Before login the uin comes from the saved "uin" preference, or "0" if none is stored.
        if (Global.userInfo.uin == 0)
            uin = PlayerPrefs.GetString("uin", "0");
        else
            uin = Global.userInfo.uin.ToString();

        // The first parameter has no leading ampersand, so the configured base must already end
        // where a query starts.
        s_sbBase.Append(CConfigManage.getString("USEROPER_SERVER", "http://203.0.113.10:18084/crazyfish_stat.aspx?"));
        s_sbBase.AppendFormat("imei={0}", imei);
        s_sbBase.AppendFormat("&uin={0}", uin);
        s_sbBase.AppendFormat("&ver={0}", ver);
        s_sbBase.AppendFormat("&src={0}", src);
        s_sbBase.AppendFormat("&channel={0}", channel);
        s_sbBase.AppendFormat("&devid={0}", GameManager.instance.device_id);
        s_sbBase.AppendFormat("&step={0}", step);
        // extra is appended as given, so it must start with its own ampersand, as the one from
        // startPay does.
        s_sbBase.Append(extra);
        yield return NGUITools.OpenURL(s_sbBase.ToString());
    }

    public static void sendOparation(string step, string extra = "")
    {
        // Needs GameManager.instance to exist, as it hosts the coroutine.
        GameManager.instance.StartCoroutine(sendOparationToSvr(step, extra));
    }


    /// <summary>
    /// 打开调试log
    /// </summary>
    /// <param name="debug"></param>
    public static void setDebug(bool debug)
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="channelId"></param>
    public static void initDataEye(string channelId)
    {
    }

    public static void eventBeforeLogin(string eventId, string key, string value, long duration = 1)
    {
        Dictionary<string, string> dic = new Dictionary<string, string>();

        dic.Add(key, value);
    }

    /// <summary>
    /// 统计事件
    /// </summary>
    public static void onEvent(string eventId)
    {
    }

    public static void onEvent(string eventId, string label)
    {
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="accountId"></param>
    public static void login(string accountId)
    {
        onEvent("登录成功", accountId);
    }

    /// <summary>
    /// 登出
    /// </summary>
    /// <param name="account"></param>
    public static void logout(string account)
    {
    }

    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="payChannel"></param>
    /// <param name="payAmount"></param>
    public static void startPay(string payChannel, string payAmount)
    {
        string step = "D003";
        string extra = string.Empty;
        // Pay channel and amount travel as extra parameters with the step code.
        extra = "&paychannel=" + payChannel + "&credit=" + payAmount;
        UserOperator.sendOparation(step, extra);

        DebugProcess.addLog("start pay " + payChannel);
        onEvent("发起支付", payChannel + "  " + payAmount);
    }

    public static void paySuccess(string payAmount)
    {
        string s = UnityEngine.Time.time.ToString();

        onEvent("支付成功", payAmount);
    }

    public static void clickShop()
    {
        onEvent("点击商城");
    }

    public static void bindPhone(string phoneNumber)
    {
        onEvent("绑定手机", phoneNumber);
    }

    /// <summary>
    /// 断开连接
    /// </summary>
    public static void onDisconnect()
    {
        onEvent("与服务器断开连接");
    }

    public static void connectGameServer()
    {
        // All four connection events send Global.verCode as the value under the same key.
        eventBeforeLogin("连接游戏服务器", "版本", Global.verCode.ToString());
    }

    public static void connnetGameServerFaild()
    {
        eventBeforeLogin("连接游戏服务器失败", "版本", Global.verCode.ToString());
    }

    public static void connectUpdateServer()
    {
        eventBeforeLogin("连接更新服务器", "版本", Global.verCode.ToString());
    }

    public static void connectUpdateServerFaild()
    {
        eventBeforeLogin("连接更新服务器失败", "版本", Global.verCode.ToString());
    }

    public static void buy(string itemId, string itemType, int vituralCurrency, string currencyType)
    {
    }

    public static void get()
    {
    }

    public static void consume()
    {
    }
}
