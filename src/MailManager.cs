/*
 * Keeps the player's mail in mailList and relays mail traffic with the game server through
 * handlers registered in init. A full list response replaces the cache, while a new-mail
 * notification prepends to it. Both raise OnMailListChanged and may raise OnShowMsgPromt so
 * listeners can refresh. Reading a mail forwards its content and amounts to MailPanel, and a
 * reward claim only reports error results.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;

public class MailManager : Singleton<MailManager>
{
	public delegate void OnMailListChangedEvent();
	/// <summary>
	/// Invoked with a null check, since it stays null until something subscribes.
	/// </summary>
	public event OnMailListChangedEvent OnMailListChanged;

	public delegate void OnShowMsgPromtEvent(MsgPromtType type,bool bShow);
	public event OnShowMsgPromtEvent OnShowMsgPromt;

	public List<NewMailInfo> mailList = new List<NewMailInfo>();

    #region Function

	protected override void init()
	{
		MessageManager.register((int)MsgType.NEW_MAIL_RESPONE, _recNewMailRespone);
		MessageManager.register((int)MsgType.NEW_MAIL_LIST_RESPONE, _recMailListRespone);
		MessageManager.register((int)MsgType.READ_NEW_MAIL_RESPONE, _recReadMailRespone);
		MessageManager.register((int)MsgType.RECEIVE_MAIL_REWARD_RESPONE, _recMailRewardRespone);
	}

	#region NEW_MAIL_LIST_REQUEST/RESPONE

	public void reqMailListRequest()
	{
		NewMailListRequest req = new NewMailListRequest();
		req.uin = Global.userInfo.uin;
		NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
	}

	private void _recMailListRespone(int id,byte[] buff)
	{
		NewMailListRespone res = new NewMailListRespone(buff);
		// The response carries the whole list, so clearing first stops earlier entries from being
		// duplicated.
		mailList.Clear();
		int size = res.mail_list.Count;
		for (int i = 0; i < size; i++)
		{
			mailList.Add(res.mail_list[i]);
		}
		if (OnMailListChanged != null)
		{
			OnMailListChanged();
		}
		// The mail prompt is raised only when the list is non-empty.
		if(size > 0 && OnShowMsgPromt != null)
			OnShowMsgPromt(MsgPromtType.Mail,true);
 	}
	#endregion

	#region NEW_MAIL_RESPONE

	private void _recNewMailRespone(int id,byte[] buff)
	{
		NewMailNotify res = new NewMailNotify(buff);
		int size = res.mail_list.Count;
		for (int i = 0; i < size; i++)
		{
			// Inserting each entry at index 0 reverses the notification's order. For example,
			// notify [A, B] on cache [C] gives [B, A, C].
			mailList.Insert(0, res.mail_list[i]);
		}
		if (OnMailListChanged != null)
		{
			OnMailListChanged();
		}
		// Unlike the list response, this raises the prompt even when the notification holds no
		// mails.
		if (OnShowMsgPromt != null)
		{
			OnShowMsgPromt(MsgPromtType.Mail, true);
		}
	}
	#endregion

	#region READ_NEW_MAIL_REQUEST/RESPONE

	public void reqReadMailRequest(uint mailID)
	{
		ReadNewMailRequest req = new ReadNewMailRequest();
		req.uin = Global.userInfo.uin;
		req.mail_id = mailID;
		NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
	}

	private void _recReadMailRespone(int id,byte[] buff)
	{
		ReadNewMailRespone res = new ReadNewMailRespone(buff);
		int id1 = (int)res.mail_id;
		int money = (int)res.money;
		int coin = (int)res.coin;
		int ticket = (int)res.ticket;
        string items = res.items;
		MailPanel.Instance.showMailInfo(id1, res.content, money, coin, ticket);
	}
	#endregion

	#region RECEIVE_MAIL_REWARD_REQUEST/RESPONE

	public void reqMailRewardRequest(int mailId)
	{
        ReceiveMailRewardRequest req = new ReceiveMailRewardRequest();
		req.mail_id = (uint)mailId;
		req.uin = Global.userInfo.uin;
		NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
	}
	private void _recMailRewardRespone(int id,byte[] buff)
	{
        ReceiveMailRewardRespone res = new ReceiveMailRewardRespone(buff);
		int result = res.result;
		// -1 and 1 each show their own message. A result of 0 or any other value shows nothing.
		if(result == -1)
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue("MailIDError"), 1, null, false);
		}
		else if(result == 1)
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue("MailRecievedOverdue"), 1, null, false);
		}
	}
	#endregion

	#endregion
}
