/*
 * Handles a room choice made in a RoomUI entry. OnRoomClick looks the room up in RoomManager and,
 * for room_flag 0, requests entry to the game right away.
 */
using UnityEngine;
using FishStructs;

public class TableWindow : MonoBehaviour {
	
	private static TableWindow instance;
	
	private RoomListData roomData;
	private uint roomID;
	
	public static TableWindow Instance
	{
		get
		{
			return instance;
		}
	}
	
	void Awake()
	{
		instance = this;
	}
	
	private void OnDisable()
	{
	}
	
	/// <summary>
	/// Inits the panel.
	/// </summary>
	public void initPanel()
	{
	}
	

	public void OnRoomClick(uint roomID)
	{
		this.roomID = roomID;
		this.roomData = Singleton<RoomManager>.instance.getRoom(roomID);
		if(this.roomData.room_flag != 0)
		{
		}
		else
		{
			Singleton<SceneManager>.instance.reqEnterGame(roomID);
		}
	}
	
	public void clkBack()
	{

	}
	
	/// <summary>
	/// Enters only while chage_count differs from maxchage_count; equal counts show a message
	/// instead.
	/// </summary>
	private void clkEnter()
	{
		if(this.roomData.chage_count != this.roomData.maxchage_count)
		{
			Singleton<SceneManager>.instance.reqEnterGame(roomID);
		}
		else
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130211), 1, null, false);
		}
	}
}
