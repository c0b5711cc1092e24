/*
 * Displays one room entry of a room list. Awake caches the child labels, the sprite and the
 * position tween. UpdateShow then fills the labels from a RoomListData and keeps that record, and
 * OnClick passes its room id on to TableWindow.OnRoomClick.
 */
using System;
using UnityEngine;
using FishStructs;

public class RoomUI : MonoBehaviour {
	
	private UILabel roomNameLabel = null;
	private UILabel onlineNumLabel = null;
	private UILabel limitLabel = null;
	private UISprite roomSprite = null;

	private RoomListData room;

	private float leftTime;

	private TweenPosition tween;

	private void Awake()
	{
		roomNameLabel = transform.Find("RoomNameLabel").GetComponent<UILabel>();
		roomNameLabel.gameObject.SetActive(false);
		onlineNumLabel = transform.Find("OnlineNumLabel").GetComponent<UILabel>();
		limitLabel = transform.Find("LimitLabel").GetComponent<UILabel>();
		roomSprite = gameObject.GetComponent<UISprite>();
		tween = gameObject.GetComponent<TweenPosition>();
		tween.duration = UnityEngine.Random.Range(1f, 1.2f);
	}

	/// <summary>
	/// Keeps the entry at column x and sets it to move vertically from a negative random offset to
	/// a positive one.
	/// </summary>
	public void setTweenPosition(int x)
	{
		int randY = UnityEngine.Random.Range(-6, -10);
		int randY2 = UnityEngine.Random.Range(6, 10);
		tween.from = new Vector3(x, randY);
		tween.to = new Vector3(x, randY2);
	}

	public void UpdateShow(RoomListData roomData)
	{
		room = roomData;
		roomNameLabel.text = Singleton<DataManager>.instance.getRoom((int)roomData.room_id).roomName;
		onlineNumLabel.text = LanguageMgr.getValue(130049) + "[ffff00]" + roomData.online_numbers + "[-]" + LanguageMgr.getValue(130193);
		// Flag 0 shows mincoin. Any other flag shows the charge count as count/max and keeps
		// lefttime for _getTimeFormat.
		if (roomData.room_flag == 0)
		{
			string showMinCoin = HallWindow.Instance.uintToString(roomData.mincoin);
			limitLabel.text = LanguageMgr.getValue(130194) + showMinCoin;
		}
		else
		{
			limitLabel.text = LanguageMgr.getValue(130195)+ roomData.chage_count + "/" + roomData.maxchage_count;
			leftTime = roomData.lefttime;
		}
	}

	/// <summary>
	/// Truncates leftTime to whole seconds. 3725 gives m = 62 and h = 1, then m = 2 and s = 5, so
	/// the result is 01:02:05.
	/// </summary>
	private string _getTimeFormat()
	{
		string ret;
		if ((int)leftTime == 0)
		{
			ret = "00:00:00";
		}
		else
		{
			int s = (int)leftTime;
			
			int m = s / 60;
			
			int h = m / 60;
			
			m = m % 60;
			
			s = s % 60;
			
			string ss = s <= 9 ? "0" + s : s.ToString();
			
			string sm = m <= 9 ? "0" + m : m.ToString();
			
			string sh = h <= 9 ? "0" + h : h.ToString();
			
			ret = sh + ":" + sm + ":" + ss;
		}
		return ret;
	}

	/// <summary>
	/// room is set only by UpdateShow, so UpdateShow must run before a click.
	/// </summary>
	public void OnClick()
	{
		TableWindow.Instance.OnRoomClick(room.room_id);
	}
}
