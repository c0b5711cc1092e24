/*
 * Shows the timed gift list. initGiftCell creates one cell per entry of the timed gift list, and
 * cells are matched to entries by position. updateUI writes each entry's time range, gold and
 * tickets, then sets the buttons relative to the cell whose actKey equals the given key. Opening
 * the window sends a data request through GiftManager. An accept click swaps the buttons and sends
 * the receive request, and setGiftStatus re-arms the accept button for a given key.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;
using Debugger;
using QWJsonLib;

public class SharpTimeGiftPanel : MonoBehaviour {
	public static SharpTimeGiftPanel  instance;

	private GameObject window;
	public GameObject giftCell;
	public GameObject grid;

	private GameObject  btnClose;

	private UILabel	ticketLabel;
	private UILabel	moneyLabel;
	private UIButton	notAvailableButton;	
	
	private List<ActivityData> giftList;
	private bool reflashTime = false;
	private List<GameObject> sharpTimeGiftList = new List<GameObject>();
	/// <summary>
	/// 当前可以领取的礼包
	/// </summary>
	private int currentGiftID = 9;
	void Awake()
	{
		instance = this;

		btnClose = transform.Find("Window/BtnClose").gameObject;
		window = transform.Find("Window").gameObject;


		UIEventListener.Get(btnClose).onClick = delegate(GameObject go) {
			showPanel(false);	
		};
	}
	void Start()
	{
		// Cells must exist before updateUI, which reads sharpTimeGiftList at each giftList
		// position.
		initGiftCell();
		// Fills the cells once with a fixed key and status 1 before any other updateUI call.
		updateUI(13,1);
	
	}
	public void showPanel(bool bShow)
	{
		window.GetComponent<ShowAnimation>().Show(bShow);
		if (bShow)
		{
			//请求数据刷新界面。
			GiftManager.instance.reqSharpTimeRequest();
			MainApp.Instance.SetHallSubState(HallSubState.HSS_SharpGift);
		}
		else
		{
			MainApp.Instance.SetHallSubState(HallSubState.HSS_Main);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
		}
	}
	/// <summary>
	/// 获取禮包位置index
	/// </summary>
	private int _getIndexOfGiftCellByKey(int actKey)
	{
		// Linear search that returns the first matching position, or -1 when no entry has that
		// actKey.
		for(int i = 0;i < giftList.Count;i++)
		{
			if(giftList[i].actKey == actKey)
			{
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// 显示按钮
	/// </summary>
	private void setGiftAvailable()
	{
		int index = _getIndexOfGiftCellByKey(currentGiftID);
		// Shows only the accept button of the current key's cell and leaves the other cells as
		// they are.
		GameObject btnActive = sharpTimeGiftList[index].transform.Find("AcceptButton").gameObject;
		btnActive.SetActive(true);
	}
	//初始化ui
	private void initGiftCell()
	{
		giftList = Singleton<DataManager>.instance.getSharpTimeGiftList();
		// Returning early keeps repeated calls from adding a second set of cells when the counts
		// already match.
		if(sharpTimeGiftList.Count == giftList.Count)
		{
			return;
		}
		for(int i = 0;i < giftList.Count;i++)
		{
			GameObject go = NGUITools.AddChild(this.gameObject,giftCell) as GameObject;
			go.transform.parent = grid.transform;
			go.name = "gift"+i; 
			sharpTimeGiftList.Add(go);
		}
		// Repositions immediately, unlike FriendPanel, which only flags its grids.
		grid.GetComponent<UIGrid>().Reposition();
	}
	
	public void updateUI(int currentID ,int status)
	{
		currentGiftID = currentID;
		// Loads the list lazily when updateUI runs before initGiftCell. The cells still have to
		// exist already.
		if(null == giftList)
		{
			giftList = Singleton<DataManager>.instance.getSharpTimeGiftList();
		}
		int index = _getIndexOfGiftCellByKey(currentGiftID);
		int rewardID = 0;
		int len = giftList.Count;
		string hour = string.Empty; 
		string min = string.Empty; 
		string sec = string.Empty; 
		string chour = string.Empty; 
		string cmin = string.Empty; 
		string csec = string.Empty;
		for(int i = 0;i < len;i++)
		{	
			rewardID = (int)giftList[i].rewardID;
			RewardData rd = Singleton<DataManager>.instance.getReward(rewardID);
			GameObject cell = sharpTimeGiftList[i];

			int value =(int)giftList[i].actValue / 60;
			// time holds two six-digit clock values with one character between them, so it needs
			// at least 13 characters. For example, "080000-100000" is shown as
			// "08:00:00-10:00:00".
			hour = giftList[i].time.Substring(0,2);
			min = giftList[i].time.Substring(2,2);
			sec =  giftList[i].time.Substring(4,2);

			chour =giftList[i].time.Substring(7,2) + ":";
			cmin =giftList[i].time.Substring(9,2) + ":";
			csec =  giftList[i].time.Substring(11,2);
			cell.transform.FindChild("GiftDesLabel").GetComponent<UILabel>().text = hour +":"+min + ":"+sec +"-"+ chour+cmin+csec ;
			
			cell.transform.FindChild("GoldLabel").GetComponent<UILabel>().text = rd.gold.ToString();
			cell.transform.FindChild("TicketLabel").GetComponent<UILabel>().text = rd.ticket.ToString();
			// The money label is always written as "0".
			cell.transform.FindChild("MoneyLabel").GetComponent<UILabel>().text = "0";
			
			GameObject BtnAccept = cell.transform.Find("AcceptButton").gameObject;
		
			BtnAccept.transform.FindChild("Label").GetComponent<UILabel>().text = LanguageMgr.getValue(130388);
			
			GameObject btnAccepted = cell.transform.Find("AcceptedButton").gameObject;
			UILabel labelAccepted = btnAccepted.transform.FindChild("Label").GetComponent<UILabel>();
			labelAccepted.text = LanguageMgr.getValue(130393);
			
			// The not-available button and the time label are hidden in every cell on each update.
			cell.transform.FindChild("NotAvailableButton").gameObject.SetActive(false);
			UILabel timeLabel = cell.transform.FindChild("TimeLabel").GetComponent<UILabel>();
			timeLabel.gameObject.SetActive(false);
			
			// Key 0 shows every cell as already accepted, and clicking any of them shows the same
			// notice.
			if(currentID == 0)
			{
				btnAccepted.SetActive(true);
				BtnAccept.SetActive(false);
				UIEventListener.Get(btnAccepted).onClick = delegate(GameObject g) {
					showNotify();
				};
			
			}
			else
			{
				//第一种：可领取，未领取
				if (i == index)
				{
					// At the current cell, status 0 offers the accept button. Any other status
					// shows the accepted button labelled with text 130093 instead.
					btnAccepted.SetActive(false);
					if (status == 0)
					{
						BtnAccept.SetActive(true);
						UIEventListener.Get(BtnAccept).onClick = delegate(GameObject g) {
							// cell is declared inside the loop, so each handler keeps its own
							// cell. currentGiftID is read when the click happens.
							clkAcceptGift(cell, currentGiftID);
						};
					}
					else
					{
						btnAccepted.SetActive(true);
						labelAccepted.text = LanguageMgr.getValue(130093); //防止点多次灰视有等级不够领取
						BtnAccept.SetActive(false);
					}
				}
				else if (i < index)
				{
					BtnAccept.SetActive(false);
					btnAccepted.SetActive(true);
					labelAccepted.text = LanguageMgr.getValue(130393);
					
				}
				else
				{
					BtnAccept.SetActive(false);
					btnAccepted.SetActive(false);
				}


				// Assigning with = replaces the handler from earlier updates instead of stacking
				// another one.
				UIEventListener.Get(btnAccepted).onClick = delegate(GameObject g) {
					showNotify();
				};
			}	
		}
	}
	
	//领取按钮点击
	private void clkAcceptGift(GameObject go, int actKey)
	{
		GameObject btn = go.transform.Find("AcceptButton").gameObject;
		GameObject btnHad= go.transform.Find("AcceptedButton").gameObject;
		// Swapping the buttons before the request keeps the gift from being clicked twice. The
		// label matches the one used when status is not 0.
		btn.SetActive(false);
		btnHad.SetActive(true);
		UILabel label = btnHad.transform.Find("Label").GetComponent<UILabel>();
		label.text = LanguageMgr.getValue(130093);
		GiftManager.instance.reqReceiveSharpTimeGift();
	}
	private void showNotify()
	{
		NotifyWindow.instance.showMessage(LanguageMgr.getValue(130164),1,null,false);
	}
	
	public void setGiftStatus(int activityKey)
	{
		// Reverses clkAcceptGift for the cell with this key, showing its accept button again with
		// a fresh handler.
		int index =_getIndexOfGiftCellByKey(activityKey);
		GameObject go = sharpTimeGiftList[index];	
		GameObject btn = sharpTimeGiftList[index].transform.Find("AcceptButton").gameObject;
		GameObject btnHad= go.transform.Find("AcceptedButton").gameObject;
		btnHad.SetActive(false);
		btn.SetActive(true);
		UIEventListener.Get(btn).onClick = delegate(GameObject g) {
			clkAcceptGift(go, currentGiftID);
		};
	}
}
