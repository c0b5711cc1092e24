/*
 * Runs the daily sign-in gift window. updateUI fills each DayUI from the daily gift list and
 * reward data, and marks days before the current one claimed, the current one claimable and later
 * ones waiting. Accepting marks today claimed, sends the accept request and shows a reward
 * message. Confirming that message locks the button, plays the gold effect and hides the window
 * after playTime seconds. Hiding returns the hall to the activity window or the room list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using FishStructs;
using QWJsonLib;
using Debugger;

public class GiftPanel : MonoBehaviour {
	/// <summary>
	/// 领取按钮
	/// </summary>
	public GameObject btnAccept;

	public List<DayUI> dayUiList = new List<DayUI>();
	/// <summary>
	/// 今日领取标志。
	/// 根据可领取奖励更改，初始值为2（今天领取后）
	/// </summary>		
	public int current = 2;
	/// <summary>
	/// Seconds between starting the gold effect and hiding the window through Invoke in confirm.
	/// </summary>
	private float playTime = 1.5f;
	public static	GiftPanel	instance;
	private GameObject gobjWindow;

	public GameObject vip_item;

	private ItemData dailyReward;

	/// <summary>
	/// Stays empty unless vipItem finds VIP data for a level above 0. It is appended to every
	/// reward message.
	/// </summary>
	private string vipRewardDes = string.Empty;
	
	public int		vipGold;
	
	//////////////////////////////////////////////////////////////////////////
	void Awake ()
	{
		instance = this;
		
		gobjWindow = transform.Find("Window").gameObject;
		UIEventListener.Get(btnAccept).onClick = delegate(GameObject go) {
			_clkAccept();
		};	
	}
	//////////////////////////////////////////////////////////////////////////
	public	void		Show(bool bShow)
	{
		gobjWindow.GetComponent<ShowAnimation>().Show(bShow);
		if (bShow)
		{
			//正常模式下
			MainApp.Instance.SetHallSubState(HallSubState.HSS_GiftReceive);
			vipItem();
			// vipItem runs even when the VIP_BUTTON flag hides the item, so vipRewardDes is still
			// refreshed.
			vip_item.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.VIP_BUTTON));	
		}
		else
		{			
			MainApp.Instance.SetHallSubState(HallSubState.HSS_Main);
			if(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.ACTIVIRY_BUTTON))
			{
                HallController.Instance.ChangeWindow(HallSunWin.Activity);
			}
			else
			{
			    HallWindow.Instance.ShowRoomList();
			}
		}
	}
	//////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// 全部重置
	/// </summary>
	public	void		updateUI(int currentDay)
	{
		Show(true);
		// Re-enables the collider that confirm turns off, so the button is clickable again each
		// time the window is filled.
		btnAccept.GetComponent<Collider>().enabled = true;

		current = currentDay;
		List<ActivityData> actDataList = Singleton<DataManager>.instance.getDailyGiftList();
		int dayListCnt = dayUiList.Count;
		// actDataList is indexed by cell position, so the daily gift list needs at least as many
		// entries as dayUiList.
		for(int i = 0;i < dayListCnt;i++)
		{
			int type = i+1;
			dayUiList[i].transform.Find("dayLabel").GetComponent<UILabel>().text = string.Empty+type+"";
			int rewardID = (int)actDataList[i].rewardID;
			RewardData rd = Singleton<DataManager>.instance.getReward(rewardID);
			// Only the reward's first item is used, and the field before the first colon is parsed
			// as the item id. For example, "1001:5" gives 1001, and a non-numeric id throws from
			// uint.Parse.
			string item = rd.items[0];
			string[] items = item.Split(':');
			uint itemID = uint.Parse(items[0]);
			ItemData itemData = Singleton<DataManager>.instance.getItem(itemID);
			dayUiList[i].transform.Find("numLabel").GetComponent<UILabel>().text = string.Empty+itemData.itemParam+"";
			dayUiList[i].setRewardSprite(itemData.resID);
			// Days are 1-based. With current 3, days 1 and 2 get state 0, day 3 gets state 1 and
			// sets dailyReward, and later days get state 2. If current is past the last day, no
			// cell sets dailyReward.
			if(type < current && current != 1)
			{
				//已领取
				dayUiList[i].setState(0);
			}
			else if(type == current) 
			{
				//可领取
				dailyReward = itemData;
				dayUiList[i].setState(1);
			}

			else if(type > current)
			{
				//等待领取
				dayUiList[i].setState(2);
			}
		}
	}
	//////////////////////////////////////////////////////////////////////////
	/// <summary>
	/// 领取按钮点击
	/// </summary>
	public void _clkAccept()
	{
		// current is 1-based, so day 3 maps to cell 2. A current of 0 or above the cell count is
		// out of range for dayUiList.
		int index = current-1;
		dayUiList[index].setState(0);
		
		// The cell is marked claimed before the request is sent and the message shown.
		GiftManager.instance.reqDailyGiftAcceptRequest();
		showRewardNotify();
	}
	//////////////////////////////////////////////////////////////////////////
	public void showRewardNotify()
	{
		string str = string.Empty;
		// itemClass picks the text prefix, and classes other than 1 to 4 leave str empty. The
		// stored VIP line is appended to every branch.
		if(dailyReward.itemClass == 1)
		{
			//money
			str = LanguageMgr.getValue(130160) + dailyReward.itemParam + (vipRewardDes);
		}
		else if(dailyReward.itemClass == 2)
		{
			//jinbi
			str = LanguageMgr.getValue(130161) + dailyReward.itemParam + (vipRewardDes);
		}
		else if(dailyReward.itemClass == 3)
		{	
			//ticket
			str = LanguageMgr.getValue(130162) + dailyReward.itemParam + (vipRewardDes);
		}
		else if(dailyReward.itemClass == 4)
		{
			//liquan
			str = LanguageMgr.getValue(130163) + dailyReward.itemParam + (vipRewardDes);
		}
		// confirm is handed to the notify window as its callback, so the effect and hiding wait
		// for that window.
		NotifyWindow.instance.showMessage(str,1,confirm,false);
	}
	
	private void confirm()
	{
		// Turning the collider off blocks a second accept while the effect plays. OnDisable turns
		// it back on.
		btnAccept.GetComponent<Collider>().enabled = false;
		_playEffect();
		Invoke("_hidePanel",playTime);
	}
	
	private void _playEffect()
	{
		GoldEffect.instance.playGiftEffect();
	}
	
	/// <summary>
	/// 隐藏窗口
	/// </summary>
	private void _hidePanel()
	{
		Show(false);
		// newbie_flag 0 passes false and any other value passes true.
		if (Global.userInfo.newbie_flag == 0)
		{
			GuideManager.instance.showChooseAreaGuide(false);
		}
		else
		{
			GuideManager.instance.showChooseAreaGuide(true);
		}
	}
	
	private void vipItem()
	{
		UILabel vipDes = vip_item.transform.FindChild("vipDes").GetComponent<UILabel>();
		
		int vipLevel = (int)Global.userInfo.vip;
		// At level 0 the text shows the recharge still needed for VIP level 1, for example vipExp
		// 100 minus total_recharge 30 shows 70. vipRewardDes is left unchanged on this path.
		if(vipLevel >0)
		{
		}
		else
		{
			VipData vipData = Singleton<DataManager>.instance.getVip(1);
			if(vipData == null)
			{
				return;
			}
			int diff =vipData.vipExp - (int)Global.userInfo.total_recharge;
			vipDes.text = string.Format(LanguageMgr.getValue(140878),diff);
			return;
		}
		
		VipData vipData1 = Singleton<DataManager>.instance.getVip((int)Global.userInfo.vip);
		if(null == vipData1)
		{
			return;
		}
		
		// For a level above 0, vipSevenReward feeds vipGold, the extra line on the reward message
		// and the VIP description.
		vipGold = vipData1.vipSevenReward;
		
		vipRewardDes = "\n"+ string.Format(LanguageMgr.getValue(140880),vipGold);
		
		vipDes.text = string.Format(LanguageMgr.getValue(140877),vipLevel,vipData1.vipSevenReward);
	}

	/// <summary>
	/// Restores the collider even when the window closes before confirm's hide runs.
	/// </summary>
	void OnDisable(){
		btnAccept.GetComponent<Collider> ().enabled = true;
	}
}
