/*
 * Shows a window that holds a room list and a room detail view, navigated as a stack of panels.
 * addPanel hides every panel and pushes the new one. removePanel pops back to the previous panel,
 * or returns to the hall when one is left. Show(true) resets the stack, pushes the room list and
 * builds the room cells the first time. Room cells call showRoomInfo, which fills and selects the
 * rule tab. The rank tabs request ranks for roomData, which the clicked cell sets beforehand, and
 * Escape acts as back unless the reward confirmation is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class AthleticPanel : MonoBehaviour
{
	/// <summary>
	/// Set in Awake so room cells and rank views can reach the panel; if several panels wake, the
	/// last one wins.
	/// </summary>
	public static AthleticPanel instance;

	/// <summary>
	/// Navigation stack in which the last element is the visible panel and every earlier one is
	/// inactive.
	/// </summary>
	private List<GameObject> _panelList = new List<GameObject> ();
	#region UI组件

	private GameObject window;
	private GameObject _closeButton;

	private GameObject _roomListPanel;
	private GameObject _roomInfoPanel;

	private UIGrid _roomListGrid;

	private GameObject _ruleToggle;
	private GameObject _yestodayToggle;
	private GameObject _todayToggle;

	private GameObject _ruleUI;
	private GameObject _yestodayUI;
	private GameObject _todayUI;

	public GameObject athleticRoomCell;

	private AthleticRuleInfo ruleInfo;

    /// <summary>
    /// Ensures the room cells are created only on the first Show(true); later opens reuse them.
    /// </summary>
    private bool isRoomListInited;

    public RoomData roomData;
    public UILabel desLabel;
	#endregion

    /// <summary>
    /// True while the reward confirmation from showRewardWin is open, so Escape closes it instead
    /// of navigating back.
    /// </summary>
    private bool isRewardWinActive = false;

    void Awake()
	{
        instance = this;
		window = transform.Find ("Window").gameObject;
		_closeButton = transform.Find ("Window/BtnClose").gameObject;
		_roomListPanel = transform.Find ("Window/AthleticRooms").gameObject;
		_roomInfoPanel = transform.Find ("Window/RoomInfo").gameObject;

		ruleInfo = transform.Find ("Window/RoomInfo/RuleInfo").GetComponent<AthleticRuleInfo> ();
		_roomListGrid = transform.Find ("Window/AthleticRooms/RoomList/Grid").GetComponent<UIGrid> ();

		_ruleToggle = transform.Find ("Window/RoomInfo/Toggle/BtnRule").gameObject;
		_yestodayToggle = transform.Find ("Window/RoomInfo/Toggle/BtnRankYestoday").gameObject;
		_todayToggle = transform.Find ("Window/RoomInfo/Toggle/BtnRankToday").gameObject;

		_ruleUI = transform.Find ("Window/RoomInfo/RuleInfo").gameObject;
		_yestodayUI = transform.Find ("Window/RoomInfo/RankInfoYestoday").gameObject;
		_todayUI = transform.Find ("Window/RoomInfo/RankInfoToday").gameObject;

		UIEventListener.Get(_closeButton).onClick = 		delegate(GameObject go) { onClickCloseButton();};
		UIEventListener.Get(_ruleToggle).onClick  = 		delegate(GameObject go) { showRule();};
		UIEventListener.Get(_yestodayToggle).onClick = 		delegate(GameObject go) { showYestodayRank();};
		UIEventListener.Get(_todayToggle).onClick = 		delegate(GameObject go) { showTodayRank();};
	}

	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isRewardWinActive)
            {
                NotifyWindow.instance.hideMessage();
                isRewardWinActive = false;
            }else
            {
                removePanel();
            }
		}
	}


	void OnDisable ()
	{
		// Leaves both panels inactive so the next Show starts hidden until addPanel turns one on.
		window.SetActive (false);
		_roomInfoPanel.SetActive (false);
		_roomListPanel.SetActive (false);
	}

	private void initPanelList ()
	{
		for (int i = 0; i < _panelList.Count; i++) {
			_panelList [i].SetActive (false);
		}
		_panelList.Clear ();
	}

	public void addPanel (GameObject go)
	{
        ShowDes(true);
        for (int i=_panelList.Count,j=0;j<i;j++)
        {
            _panelList[j].SetActive(false);
        }
		_panelList.Add (go);
        go.SetActive(true);
	}

	public void removePanel ()
	{

		// With two or more entries, the top panel is hidden and removed and the one below is
		// shown. With exactly one entry, the view returns to the hall and the stack empties. With
		// none, nothing changes.
		int startIndex = _panelList.Count;
		if (startIndex > 1) {
			_panelList [startIndex - 1].SetActive (false);
			_panelList [startIndex - 2].SetActive (true);
			_panelList.Remove (_panelList [startIndex - 1]);
		} else if (startIndex == 1)
		{
			MainApp.Instance.SetHallSubState(0);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
			_panelList.Clear ();
		}

        ShowDes(false);
    }
    /// <summary>
    /// 显示/关闭界面
    /// </summary>
    /// <param name="bShow"></param>
    public void Show(bool bShow)
	{
		window.GetComponent<ShowAnimation> ().Show (bShow);
        
        if(bShow)
        {
            // The stack is cleared first so a reopen does not push the room list on top of old
            // entries.
            initPanelList();
            showRoomList();
            if (!isRoomListInited)
            {
                initRoomListPanel();
            }

                // Hall sub-state 21 is set while the window is open, and 0 when it closes or the
                // last panel is popped.
                MainApp.Instance.SetHallSubState(21);
        }else
        {
            _panelList.Clear();
			MainApp.Instance.SetHallSubState(0);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
		// When the VIP button flag switch returns false, the description label is blanked.
		if (!Singleton<FlagManager>.instance.SwitchFlag (FlagManager.flagStatus.VIP_BUTTON)) {
			desLabel.text=string.Empty;
		}
    }

    /// <summary>
    /// 初始化大奖赛房间列表
    /// </summary>
    private void initRoomListPanel()
    {
        List<RoomData> roomList = Singleton<DataManager>.instance.getAthleticRoom();
        if (roomList != null)
        {
            // Creates one cell per room from the data manager, named Room0, Room1 and so on; a
            // null list still marks the list as built.
            for (int i = 0, j = roomList.Count; i < j; i++)
            {
                GameObject cell = NGUITools.AddChild(_roomListGrid.gameObject, athleticRoomCell);
                cell.name = "Room" + i;
                AthleticRoomCell cellCompoment = cell.GetComponent<AthleticRoomCell>();
                cellCompoment.updateRoomUI(roomList[i]);
            }

        }
        _roomListGrid.repositionNow = true;
        isRoomListInited = true;
    }

    /// <summary>
    /// 按下键盘Esc键或关闭按钮的响应
    /// </summary>
    private void onClickCloseButton()
    {
        removePanel();
    }

    /// <summary>
    /// 显示房间列表
    /// </summary>
    public void showRoomList()
    {
        addPanel(_roomListPanel);
    }

    /// <summary>
    /// 显示房间详细信息
    /// </summary>
    public void showRoomInfo(RoomData roomData)
    {
        addPanel(_roomInfoPanel);
        // The rule tab is selected on every open, so a room always starts on its rules.
        ruleInfo.setRuleLabel(roomData);
        showRule();
    }

    public void showRewardWin(int rewardId)
    {
        // Reward ID 0 shows a plain message. Otherwise a confirmation appears only when the reward
        // carries tickets; for example, 50 tickets gives a language text, then "50", then a second
        // language text.
        if (rewardId == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130089));
            return;
        }
        RewardData reward = Singleton<DataManager>.instance.getReward(rewardId);
        int ticket = reward.ticket;
        string message = LanguageMgr.getValue(130090)+ticket+LanguageMgr.getValue(130045);
        if (ticket > 0)
        {
            isRewardWinActive = true;
            NotifyWindow.instance.showMessage(message, NotifyType.confirm, _clickSure);
        }
    }

    private void _clickSure()
    {
        isRewardWinActive = false;
    }

    /// <summary>
    /// 显示规则
    /// </summary>
    public void showRule()
    {
        // The three tabs are exclusive: each show method turns its own toggle and content on and
        // the other two off.
        _ruleToggle.GetComponent<UIToggle>().value = true;
        _yestodayToggle.GetComponent<UIToggle>().value = false;
        _todayToggle.GetComponent<UIToggle>().value = false;

        _ruleUI.SetActive(true);
        _yestodayUI.SetActive(false);
        _todayUI.SetActive(false);

    }

    /// <summary>
    /// 显示本期排名
    /// </summary>
    public void showTodayRank()
    {
        _ruleToggle.GetComponent<UIToggle>().value = false;
        _yestodayToggle.GetComponent<UIToggle>().value = false;
        _todayToggle.GetComponent<UIToggle>().value = true;

        _ruleUI.gameObject.SetActive(false);
        _yestodayUI.gameObject.SetActive(false);
        _todayUI.gameObject.SetActive(true);

        // Rank type 1 is requested here and type 0 for yesterday. The wait window stays up until
        // an AthleticRank of that type receives the list and hides it.
        Singleton<AthleticManager>.instance.reqAthleticRank(roomData.roomID, 1);
        WaitWindow.instance.showWaitWindow();
    }

    /// <summary>
    /// 显示昨日排名
    /// </summary>
    public void showYestodayRank()
    {
        _ruleToggle.GetComponent<UIToggle>().value = false;
        _yestodayToggle.GetComponent<UIToggle>().value = true;
        _todayToggle.GetComponent<UIToggle>().value = false;

        _ruleUI.gameObject.SetActive(false);
        _yestodayUI.gameObject.SetActive(true);
        _todayUI.gameObject.SetActive(false);
        Singleton<AthleticManager>.instance.reqAthleticRank(roomData.roomID, 0);
        WaitWindow.instance.showWaitWindow();
    }

    private enum PanelStatus
    {
        RoomList = 0,
        RoomInfo = 1,
    }

    private void ShowDes(bool isShow) {
	}
}
