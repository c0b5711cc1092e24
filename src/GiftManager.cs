/*
 * Sends the player's gift requests to the game server for the daily sign-in, online-time and
 * hourly ("sharp time") gifts, and handles the matching responses that init registers with
 * MessageManager. Response handlers parse the byte buffer into a FishStructs message, cache values
 * such as the current day, online time and actKey, and push them to the relevant panel. Claiming
 * an online gift needs no parsing: its response only triggers a fresh online-time query, so the
 * cached values are always refreshed through _recOnlineGiftRespone.
 */
#define FISH_STRUCTS

using System;
using UnityEngine;
using FishStructs;

public class GiftManager : Singleton<GiftManager>
{
	/// <summary>
	/// Set from the id in the online-time response. Callers can pass it to reqGetOnlineGiftRequest,
	/// whose parameter of the same name shadows this field.
	/// </summary>
	public int actKey;
    public int onlineTime;
    public int currentDay;
	public bool isAccepted;

    #region Function

	protected override void init()
	{
        MessageManager.register((int)MsgType.SHARP_TIME_RESPONE, _recSharpTimeRespone);
        MessageManager.register((int)MsgType.RECEIVE_SHARP_TIME_GITF_RESPONE, _recReceiveSharpTimeGiftRespone);
        // These three handlers are registered by raw numeric id rather than by MsgType members.
        MessageManager.register(110012, _recDailyGiftRespone);
        MessageManager.register(110014, _recOnlineGiftRespone);
        MessageManager.register(110019, recGetOnlineGiftRespone);
	}

    #region 7日签到

    public void reqDailyGiftAcceptRequest()
    {
        GetSevenGiftRequest req = new GetSevenGiftRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

	public void reqDailyGiftRequest()
	{
		SevenGiftRequest req = new SevenGiftRequest();
		req.uin = Global.userInfo.uin;
		NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
	}

	private void _recDailyGiftRespone(int id, byte[] buff)
	{
		SevenGiftRespone csAll = new SevenGiftRespone(buff);
		QWDebug.Log("***** MsgType.SEVENGIFTRESPONE ***** " + csAll.day);
        
		currentDay = (int)csAll.day;
		// A flag of 1 refreshes the gift panel with the new day. Any other flag skips the panel
		// and asks VipManage for its reward instead.
		if ( csAll.flag == 1)
		{
			GiftPanel.instance.updateUI(currentDay);
		}
		else
		{
			VipManage.instance.reqFishReward();
		}
	}

	public void reqOnlineGiftRequest()
	{
		OnLineTimeRequest req = new OnLineTimeRequest();
		req.uin = Global.userInfo.uin;
		NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
	}

	private void _recOnlineGiftRespone(int id, byte[] buff)
	{
		OnLineTimeRespone csAll = new OnLineTimeRespone(buff);
		actKey = (int)csAll.id;
		onlineTime = (int)csAll.online_time;
		QWDebug.Log("OnlineTime:" + onlineTime + "  Index:" + actKey);
		DebugProcess.addLog("OnlineTime:" + onlineTime);
		// The panel may be missing or hidden, so it is only updated when it is active in the
		// hierarchy. The game window status below is updated either way.
		if (OnlineGiftPanel.instance != null && OnlineGiftPanel.instance.gameObject.activeInHierarchy)
		{
            OnlineGiftPanel.instance.updateUI(actKey, onlineTime);
		}
		GameWindow.Instance.setOnlineGiftStatus();
	}

	public void reqGetOnlineGiftRequest(int actKey)
	{
		GetOnLineGiftRequest req = new GetOnLineGiftRequest();
		req.uin = Global.userInfo.uin;
		req.id = (uint)actKey;
		NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
	}

	private void recGetOnlineGiftRespone(int id, byte[] buff)
	{
		// The buffer is ignored. Re-querying the online time updates actKey and onlineTime for the
		// next gift.
		reqOnlineGiftRequest();
	}

    #endregion

    #region 整点礼包

    public void reqSharpTimeRequest()
    {
        QuerySharpTimeGiftRequest req = new QuerySharpTimeGiftRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recSharpTimeRespone(int id,byte[] buff)
    {
        QuerySharpTimeGiftRespone res = new QuerySharpTimeGiftRespone(buff);
        SharpTimeGiftPanel.instance.updateUI((int)res.act_key, res.status);
    }

    public void reqReceiveSharpTimeGift()
    {
        ReceiveSharpTimeGiftRequest req = new ReceiveSharpTimeGiftRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    public void _recReceiveSharpTimeGiftRespone(int id,byte[] buff)
    {
        ReceiveSharpTimeGiftRespone res = new ReceiveSharpTimeGiftRespone(buff);
        // Result 0 shows the success message and plays the gold effect from its callback. Result
        // -1 means the gift was already taken, so the status is queried again. Any other result
        // shows nothing.
        if (res.result == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue("SharpTimeGet"), 1,()=>{ GoldEffect.instance.playGoldEffect(); },false);
        }
        else if(res.result == -1)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue("SharpTimeAlready"), 1, null, false);
            reqSharpTimeRequest();
        }
    }

    #endregion

    #endregion
}
