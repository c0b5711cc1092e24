/*
 * Keeps the local friend list and sends add, delete and give-gold requests to the game server on
 * behalf of Global.userInfo.uin. Each registered response handler decodes its reply. Add and
 * delete replace listFriend with the friend_list the server returns, then hand it to FriendPanel.
 * The give-gold reply updates the player's coin count and refreshes the panel and hall display.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;

public class FriendManager : Singleton<FriendManager>
{
	/// <summary>
	/// FriendInfo.today_gift: 1 once gold has been given to the friend today.
	/// </summary>
	public enum GiveStatus
	{
		HAVE_GIVEN = 1,
	}

	public delegate void OnFriendListChanged();

	//event
	public event OnFriendListChanged OnListChanged;
	//member var
	public List<FriendInfo> listFriend = new List<FriendInfo>();

	protected override void init()
	{
        MessageManager.register((int)PROTO_CMD.ADD_FRIEND_RES, _recAddFriend);
        MessageManager.register((int)PROTO_CMD.DEL_FRIEND_RES, _recDelFriend);
        MessageManager.register((int)PROTO_CMD.GIVE_COIN_RES, _recSendGold);
	}

	/// <summary>
	/// Copies the entries into the existing listFriend instance, so anyone holding that reference
	/// sees the new contents. It then raises OnListChanged.
	/// </summary>
	public void refreshFriend(List<FriendInfo> friendInfo)
	{
		listFriend.Clear();
		friendInfo.ForEach(i=> 
		{
			listFriend.Add(i);
		});
		OnListChanged();
	}

	public void reqAddFriend(string name, int type)//type 1增加好友 2申请好友
	{
		AddFriendRequest request = new AddFriendRequest();
		request.uin = Global.userInfo.uin;
		request.f_type = type;
		// The friend is identified by f_name, so f_uin is sent as 0.
		request.f_uin = 0;
		request.f_name = name;
		NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
	}

	public void reqDelFriend(uint uin)
	{
		DeleteFriendRequest request = new DeleteFriendRequest();
		request.uin = Global.userInfo.uin;
		request.f_uin = uin;
		NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
	}

	public void reqSendGold(uint uin)
	{
		GiveCoinRequest request = new GiveCoinRequest();
		request.uin = Global.userInfo.uin;
		request.f_uin = uin;
		NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
	}

	//协议
    private void _recAddFriend(int id, byte[] buff)
	{
		AddFriendRespone respone = new AddFriendRespone(buff);
		// The server's list replaces the local one in full, rather than adding a single entry.
		refreshFriend(respone.friend_list);
        if (FriendPanel.Instance != null)
            FriendPanel.Instance.updateUI(listFriend, FriendActionType.AddFriend);
	}

    private void _recDelFriend(int id, byte[] buff)
	{
		DeleteFriendRespone respone = new DeleteFriendRespone(buff);
		refreshFriend(respone.friend_list);
		FriendPanel.Instance.updateUI(listFriend, FriendActionType.DelFriend);
	}

    private void _recSendGold(int id, byte[] buff)
	{
		GiveCoinRespone respone = new GiveCoinRespone(buff);
		// Coin is set to the balance the server reports rather than being reduced locally.
		Global.userInfo.coin = respone.coin;
		FriendPanel.Instance.updateUI(listFriend, FriendActionType.SendGold);
		HallWindow.Instance.updatePlayerAccountInfo();
	}
}
