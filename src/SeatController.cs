/*
 * Seat-change buttons. Awake wires each join button to its list index. Start subscribes to game
 * start so the room id is cached. A click releases the player's coin overlay and asks
 * SeatChangeManager to move the player to that seat in the current room.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeatController : MonoBehaviour {
	public static SeatController instance;
	public List<GameObject> joinButtonList;
	/// <summary>
	/// Room id for seat-change requests. It is cached at game start, or fetched on the first click
	/// if it is still 0.
	/// </summary>
	private uint roomId;
	void Awake()
	{
		instance = this;
		initButtonEvent ();
	}
	// Use this for initialization
	void Start () {
		SceneManager.instance.OnStartGame += onGameStart;
	}
	private void initButtonEvent()
	{
		if (joinButtonList != null) {
			for (int i = 0; i < joinButtonList.Count; i++) {
				// Copies the loop counter for each button. The delegates capture a variable, and
				// the shared loop variable would make every button report the final value of i.
				int index = i;
				UIEventListener.Get (joinButtonList [index]).onClick = delegate(GameObject go) {
					onButtonClick (index);
				};
			}
		}else
		{
			Debug.LogError("位置跳转按钮为空");
		}

	}
	public void setButtonActive(int index, bool bVisable)
	{
		if (joinButtonList == null) {
			Debug.LogError("座位信息错误");
			return;
		}
		// Indexes at or beyond the button count are ignored.
		if (index < joinButtonList.Count) {
			joinButtonList [index].SetActive (bVisable);
		}
	}
	
	private void onGameStart (int type)
	{
		roomId = (uint)SceneManager.instance.roomData.roomID;
	}
	private void onButtonClick (int index)
	{
		if (roomId == 0) {
			roomId = (uint)SceneManager.instance.roomData.roomID;
		}
		CoinOverlay.Instance.release (SceneManager.instance.mySeat);
		// Seat numbers sent to the server are one-based: button 0 requests seat 1.
		SeatChangeManager.instance.requestChangeSeat (roomId, 0, (byte)(index+1));
	}
}
