/*
 * Drives the activity window. Show builds one toggle per activity from DataActivity, asks
 * ActivityManager for event tasks and switches the hall sub-state. Awake wires the buttons and
 * registers EventSystem handlers that request rule text, claim rewards and refresh red points.
 * Awake also sets the static instance so other code can reach the panel. toggleDic, filled by
 * setTogglePosition, maps activity ids to their toggles, so a reward response can update the right
 * red point and redraw that activity's rows, while task rows arrive separately through
 * updateEventTaskUI.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class ActivityPanel : MonoBehaviour
{
	public static ActivityPanel instance;

	private GameObject _closeButton;


    /// <summary>
    /// 活动列表的基值
    /// </summary>
	public UIScrollView cellScrollView;


	public GameObject eventTaskGrid;
	
	
	public GameObject eventTaskCell;
    
    

    /// <summary>
    /// 活动button列表的基值
    /// </summary>
    public UIScrollView toggleScrollView;
    
   
   
    private GameObject _buttonRechargeCrad;
    private GameObject _buttonPK;
	
	
	public GameObject _exchangeSprite;
	private GameObject _exchangeButton;
	

    public GameObject btnShare;

    public GameObject sharePanel;

    public GameObject btnSpringActivity;

    public GameObject btnShowActivityPanel;
    public GameObject btnToggle;
    public GameObject BtnActivity;
    


    private float _cellHeight;



    private GameObject ruleWindow;
    private GameObject ruleCloseButton;
    private UILabel ruleLabel;
    private UIScrollView ruleScrollView;



    private DataActivity dataActivity;
    /// <summary>
    /// Rebuilt on each setTogglePosition; only ids present here receive red-point updates.
    /// </summary>
    private Dictionary<int, ActivityButtonToggle> toggleDic;

 


	/// <summary>
	/// Awake this instance.
	/// </summary>
    void Awake()
    {
    	instance = this;

	    _closeButton = transform.Find("BtnClose").gameObject;

	    
	    
	    _buttonRechargeCrad = toggleScrollView.transform.Find("BtnHuafei").gameObject;
	    _buttonPK = toggleScrollView.transform.Find("BtnPk").gameObject;


	    _cellHeight = btnSpringActivity.transform.Find("Checkmark").GetComponent<UISprite>().height;
	    UIEventListener.Get(_buttonRechargeCrad).onClick = (GameObject go) =>
	    {
	        onRechargeCardToggleClick();
	    };
	    UIEventListener.Get(_buttonPK).onClick = (GameObject go) =>
	    {
	        onPkToggleClick();
	    };
		
		
		_exchangeButton = _exchangeSprite.transform.Find("ExchangeBtn").gameObject;

		UIEventListener.Get(_exchangeButton).onClick = (GameObject go) =>
		{
			onExchangeClick();
		};
	    
	    UIEventListener.Get(_closeButton).onClick = (GameObject go) =>
	    {
	    	Show(false);
	    };


        UIEventListener.Get(btnShowActivityPanel).onClick = (GameObject go) =>
        {
            _onShowRankClick();
        };

        dataActivity = DataCenter.getModule<DataActivity>();
        toggleDic = new Dictionary<int, ActivityButtonToggle>();
        // Turns a title-button click into a rule request for that activity id; the text comes back
        // as ACTIVITYRULE and opens the rule window.
        EventSystem.register(EVENT_ENUM.GET_ACTIVITY_INFO, (id, info) => dataActivity.reqGetActivityRuleRequest(((ActivityInfo)info).activityId));
        EventSystem.register(EVENT_ENUM.GET_ACTIVITY_REWARD, (id, data) =>
        {
            // A row's button claims only while it reads "claim" (status 1); its other labels
            // name other things to go and do.
            FishStructs.OperateActivityData row = (FishStructs.OperateActivityData)data;
            if (row.status == 1)
            {
                dataActivity.reqGetActivityAwardRequest(row.acti_id, row.data_id);
            }
        });
        EventSystem.register((int)EVENTID.ACTIVITYRULE, (id, text) => showRuleWindow((string)text));
        // A reward response carries both the activity id and the row id; both are cast from the
        // same response object.
        EventSystem.register((int)EVENTID.RECIEVABLEREWARD, (id, res) => updateToggleButtonRedPoint((int)((FishStructs.GetOperateActivityRespone)res).acti_id, (int)((FishStructs.GetOperateActivityRespone)res).data_id));
	    	    
		//规则窗口
		ruleWindow = transform.Find("RulePanel/RuleWindow").gameObject;
		ruleLabel = ruleWindow.transform.Find("Scroll View/RuleLabel").GetComponent<UILabel>();
		ruleCloseButton = ruleWindow.transform.Find("CloseButton").gameObject;
        ruleScrollView = ruleWindow.transform.Find("Scroll View").GetComponent<UIScrollView>();

		UIEventListener.Get(ruleCloseButton).onClick = (GameObject go) =>
		{
			onRuleCloseButtonClicked();
		};
    }
    

	void OnEnable()
	{
        // Invoke finds the method by its name string, so renaming _setButtonShow breaks this call
        // without a compile error. The reset puts the toggle list back at its top each time the
        // panel is enabled.
        Invoke("_setButtonShow", 0.2f);
        toggleScrollView.ResetPosition();
	}
	
	
    /// <summary>
    /// 设置活动列表中toggle的位置
    /// </summary>
    private void setTogglePosition()
    {

        // Destroy takes effect at the end of the frame, so the old toggles are still children
        // while the new ones are added below.
        foreach (Transform child in toggleScrollView.transform)
        {
            Destroy(child.gameObject);
        }
        //先删除已有的子节点
        foreach (Transform child in transform)
        {
            // Only children named exactly "ActivitySprite" are removed from the panel itself.
            if (child.name == "ActivitySprite")
            {
                Destroy(child.gameObject);
            }
        }
        float startPositionY = 130;
        float deltaY = 100;
        toggleDic.Clear();
        // Toggles stack downward from y 130 in steps of 100: index 0 sits at 130 and index 2 at
        // -70. The first toggle is preselected, and if an activityId repeats, toggleDic keeps the
        // last toggle for it.
        foreach (ActivityInfo activityInfo in dataActivity.getActivityInfoList())
        {
            int index = dataActivity.getActivityInfoList().IndexOf(activityInfo);
            GameObject cellObj = NGUITools.AddChild(toggleScrollView.gameObject, btnToggle);
            cellObj.transform.localPosition = new Vector3(-327, startPositionY - deltaY * index, 0);
            cellObj.name = "ActivityButtonToggle" + index;
            ActivityButtonToggle activityToggle = cellObj.GetComponent<ActivityButtonToggle>();
            activityToggle.setActivityInfo(activityInfo);
            if (index == 0)
            {
                activityToggle.setToggleSeleted();
            }
            toggleDic[activityInfo.activityId] = activityToggle;
        }
    }
    
    
    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="bShow"></param>
	public void Show(bool bShow)
    {	
        // Both gates send the player back to the hall and skip the show animation, whether bShow
        // is true or false.
        if (!Global.isShowItem)
        {
            MainApp.Instance.SetHallSubState(0);
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
            return;
        }


        //FlagManager是获取是否显示数值的管理工具
        if(! FlagManager.instance.SwitchFlag(FlagManager.flagStatus.ACTIVIRY_BUTTON))
        {
            MainApp.Instance.SetHallSubState(0);
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
            return;
        }


	    this.gameObject.GetComponent<ShowAnimation>().Show(bShow);


	    if (bShow)
	    {
            setTogglePosition();
            QueryEventTaskReq();
            
            // Opening the panel counts as seeing new activities, so the flag is cleared before
            // sub-state 18 is set.
            dataActivity.hasNewActivity = false;
	        MainApp.Instance.SetHallSubState(18);
            
	        resetScrollView();
	    }
	    else
	    {
	        MainApp.Instance.SetHallSubState(0);
	        HallController.Instance.ChangeWindow(HallSunWin.Hall);
	    }
	}

    /// <summary>
    /// 设置活动toggle的显示与否
    /// </summary>
    private void showActivityToggle()
    {
        // The recharge-card toggle value is written three times; the last write, based on
        // SPRING_FESTIVAL, is the one that stands.
        _buttonRechargeCrad.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.ACTIVITY_TICKET_TOGGLE));

        btnShare.transform.GetComponent<UIToggle>().value = !FlagManager.instance.SwitchFlag(FlagManager.flagStatus.ACTIVITY_TICKET_TOGGLE);

        // On the simulator the share button is hidden whatever SHARE_TOGGLE says.
        if (Global.isSimulator)
        {
            btnShare.SetActive(false);
            _buttonRechargeCrad.GetComponent<UIToggle>().value = true;
        }
        else
        {
            btnShare.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SHARE_TOGGLE));
            _buttonRechargeCrad.GetComponent<UIToggle>().value = !FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SHARE_TOGGLE);
        }
        
        btnSpringActivity.SetActive(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SPRING_FESTIVAL));
        _buttonRechargeCrad.transform.GetComponent<UIToggle>().value = !FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SPRING_FESTIVAL);

        setTogglePosition();
    }


    
    public void updateCompoundUI(int ownedRechargeCard)
    {
    }
    
    
    private void resetScrollView()
    {
        cellScrollView.ResetPosition();
    }
    
    
    private void requestOwnedCard()
    {
        ActivityManager.instance.BillPieceCountReq();
    }
    
    
    public void onPkToggleClick()
    {
		ShowExchangeSprite(false);
    }

    /// <summary>
    /// The recharge-card tab shows the exchange sprite and hides the activity rows; the PK tab only
    /// hides the exchange sprite.
    /// </summary>
    public void onRechargeCardToggleClick()
    {
		ShowExchangeSprite(true);
		ShowCellScrollView(false);
    }

    public void OnJoinGameButtonClick()
    {
        RoomManager.instance.enterArea(4, 2);
        HallController.Instance.ChangeWindow(HallSunWin.Challenge);
    }

    /// <summary>
    /// 请求活动任务
    /// </summary>
    private void QueryEventTaskReq()
    {
        ActivityManager.instance.QueryEventTaskReq();
    }

    /// <summary>
    /// 刷新任务列表
    /// </summary>
    /// <param name="eventTask"></param>
    public void updateEventTaskUI(List<FishStructs.TaskInfo> eventTask)
    {
        // Existing cells are reused in child order; missing cells are added and surplus cells are hidden.
        if (eventTaskGrid.transform.childCount > 0)
        {
            //依次刷新列表
            for (int i = 0; i < eventTask.Count; i++)
            {
                // Example: with 3 existing cells and 5 tasks, cells 0 to 2 are reused and cells 3
                // and 4 are appended, because each AddChild raises the child count. With 2 tasks,
                // cell 2 is hidden by the loop below.
                GameObject gameObject = i < eventTaskGrid.transform.childCount
                    ? eventTaskGrid.transform.GetChild(i).gameObject
                    : NGUITools.AddChild(eventTaskGrid, eventTaskCell);
                gameObject.SetActive(true);
                EventTaskCell cell = gameObject.GetComponent<EventTaskCell>();
                cell.UpdateCell(eventTask[i]);
            }
            for (int i = eventTask.Count; i < eventTaskGrid.transform.childCount; i++)
            {
                eventTaskGrid.transform.GetChild(i).gameObject.SetActive(false);
            }
        }
        else
        {
            // An empty grid gets one new cell per task.
            for (int i = 0; i < eventTask.Count; i++)
            {
                GameObject gameObject = NGUITools.AddChild(eventTaskGrid, eventTaskCell);
                EventTaskCell cell = gameObject.GetComponent<EventTaskCell>();
                cell.UpdateCell(eventTask[i]);
            }
        }

        // Asks UIGrid to lay out its children again on its next update, which places the newly
        // added cells.
        eventTaskGrid.GetComponent<UIGrid>().repositionNow = true;
    }


	public void ShowExchangeSprite(bool bShow)
	{
		_exchangeSprite.SetActive(bShow);
	}
	
	
	public void ShowCellScrollView(bool bShow)
	{
		cellScrollView.gameObject.SetActive(bShow);
	}
	
	
	public void onExchangeClick()
	{
		WebExchangeMgr.instance.open();
	}

	
	private void _onShowRankClick()
    {
        HallController.Instance.ChangeWindow(HallSunWin.ActivityRank);
    }

    private void _setButtonShow()
    {
        FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SPRING_FESTIVAL);
    }


	public void showRuleWindow(string text)
	{
		// The text is set before the scroll view is reset, so the view starts at the top of the
		// new text.
		ruleWindow.SetActive(true);
		ruleLabel.text = text;
        ruleScrollView.ResetPosition();
	}
    

	private void onRuleCloseButtonClicked()
	{
		ruleWindow.SetActive(false);	
	}

    public void setActivityButtonRedPoint(bool flag)
    {
        GameObject point = BtnActivity.transform.Find("NewActivityProm").gameObject;
        point.SetActive(flag);
    }

    public void updateToggleButtonRedPoint(int actId, int dataid)
    {
        // Ids without a toggle, such as activities missing from the last built list, are ignored.
        if(toggleDic.ContainsKey(actId))
        {
            ActivityButtonToggle actToggle = toggleDic[actId];
            // recievableDic is keyed by the activity id as a string; any entry for the activity
            // turns the red point on.
            if (dataActivity.recievableDic.ContainsKey(actId.ToString()))
            {
                //为真，说明存在可以领取的奖励
                actToggle.setRedPoint(true);
            }
            else
            {
                actToggle.setRedPoint(false);
            }

            // Redraws that toggle's ActivitySprite as well, so row statuses from DataActivity show
            // at once.
            actToggle.getActivitySprite().updateActivitySprite();
        }
    }

}
