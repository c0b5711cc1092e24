/*
 * Holds the hall guide overlays. Awake hides the choose-area and bag reminders, and the
 * bind-account hint is toggled together with AccountInfoPanel's own hint. The bag reminder can
 * only appear when the BAG_BUTTON flag is on. showChooseAreaGuide sends the hall to the activity
 * window or the room list, using the same ACTIVIRY_BUTTON check as GiftPanel's hide.
 */
using UnityEngine;
using FishStructs;

public class GuideManager : MonoBehaviour {
	public static GuideManager instance;
	public	GameObject	bindAccount;
	public	GameObject	chooseArea;
	public	GameObject	remindBag;

	void Awake ()
	{
		instance = this;
		chooseArea.SetActive(false);
		remindBag.SetActive(false);
	}

	void Start ()
	{		
		UIEventListener.Get(chooseArea).onPress = hideChooseAreaGuide;
	}
		
	public void showGuidePanel(bool bShow)
	{
		this.gameObject.SetActive(bShow);
	}
	
	public	void showBindAccountGuide(bool bShow)
	{
		AccountInfoPanel.instance.showBindAccountGuide(bShow);
		bindAccount.SetActive(bShow);
	}
	//大厅隐藏 绑定提示
	public	void hideBindNotifyInHall()
	{
		if (bindAccount.activeInHierarchy)
		{
			bindAccount.SetActive(false);
		}
		
	}

	public void showBagRemind(bool bShow)
	{
        // Whatever bShow is, the reminder stays off while the flag is off.
        if(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.BAG_BUTTON))
        {
            remindBag.SetActive(bShow);
        }
        else
        {
            remindBag.SetActive(false);
        }
        
	}

	//选择炮台引导
	public void hideChooseAreaGuide(GameObject button, bool state)
	{
	}
	public void showChooseAreaGuide(bool bShow)
	{
		if(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.ACTIVIRY_BUTTON))
		{
            HallController.Instance.ChangeWindow(HallSunWin.Activity);
		}
		else
		{
            DebugProcess.addError("HallSunWin.Hall");
		    HallWindow.Instance.ShowRoomList();
		}
	}
}
