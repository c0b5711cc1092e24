/*
 * Runs the daily check-in. It queries the status and performs the check-in through game server
 * requests, and hands each reply to CheckInPanel. isFirstTime is set by the INIT_UI_COMPLETE event
 * and by Show, passed to the panel with the next status reply, then cleared, so only the first
 * reply after either one is marked as first. getDayFlag reads one day's bit from a 32-bit status
 * mask.
 */
using FishStructs;
using System;
using UnityEngine;


/// <summary>
/// 每日签到管理器 
/// </summary>
public class CheckInManager : Singleton<CheckInManager>
{

    bool isFirstTime;
    protected override void init()
    {
        EventSystem.register(UI_EVENT_DEF.INIT_UI_COMPLETE, OnInit, (int)CDataMainAdv.RADER_ID_CLASS.MAINADV_INFO_RADER);
        MessageManager.register((int)CMDDEF.QUERY_CHECK_IN_STATUS_RESPONE, new MessageHandle(_recCheckInStatusRespone));
        MessageManager.register((int)CMDDEF.CHECK_IN_ACTION_RESPONE, new MessageHandle(_recCheckInActionRespone));
    }

    private void OnInit(int id, object parm)
    {
        isFirstTime = true;
    }

    /// <summary>
    /// 查询每日签到的状态
    /// </summary>
    public void reqCheckInStatusRequest()
    {
        protoQuerySignInRequest _data = new protoQuerySignInRequest();
        _data.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(_data, SEVER_TYPE.GAME_SERVER);
    }

    private void _recCheckInStatusRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        protoQuerySignInRespone data = new protoQuerySignInRespone(buff);
        // The login's query (Show) marks the panel's first opening; either query fills the panel.
        CheckInPanel.Instance.SetIsFirstTime(isFirstTime);
        isFirstTime = false;
        CheckInPanel.Instance.updateCheckInPanel(data);
    }

    /// <summary>
    /// 请求每日签到信息
    /// </summary>
    public void reqCheckInActionRequest()
    {
        // The wait window opened here is hidden when the reply arrives; the status reply hides it
        // too.
        WaitWindow.instance.showWaitWindow(10, null);
        protoSignInRequest _data = new protoSignInRequest();
        _data.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(_data, SEVER_TYPE.GAME_SERVER);
    }

    private void _recCheckInActionRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        protoSignInRespone data = new protoSignInRespone(buff);
        CheckInPanel.Instance.showAwardPanel(data);
    }

    public void Show()
    {
        isFirstTime = true;
        reqCheckInStatusRequest();
    }

    /// <summary>
    /// 获取当前是否签到日，返回bool，第一个参数是当前时间戳（秒），第二个是签到状态
    /// </summary>
    /// <param name="time"></param>
    /// <param name="detail"></param>
    /// <returns></returns>
    public bool getDayFlag(long time, int detail)
    {
        // The status becomes a 32-character binary string, and the character at Length minus Day
        // is read, so the rightmost bit is day 1. Example: detail 5 is ...101, so days 1 and 3
        // count as checked in and day 2 does not.
        DateTime dt = new DateTime();
        dt = UnixTimestampToDateTime(time);
        string flag = System.Convert.ToString(detail, 2);
        while (flag.Length < 32) {
            flag = "0" + flag;
        }
		string temp = flag.Substring( flag.Length - dt.Day, 1);
		if (temp == "0") {
			//未签到
			return false;
		}
		//已签到
		return true;
    }

    /// <summary>
    /// Converts seconds since the Unix epoch in UTC to local time, so getDayFlag's day follows the
    /// device's time zone.
    /// </summary>
    public static DateTime UnixTimestampToDateTime(long timestamp)
    {
        DateTime time = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
        DateTime dt = time.AddSeconds(timestamp).ToLocalTime();
        return dt;
    }
}
