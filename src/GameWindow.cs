/*
 * Drives the in-room fishing HUD from one MonoBehaviour. Awake binds the buttons, Start and
 * OnDestroy add and remove manager event handlers, and Update runs four separate timers: online
 * gift, match time, room time on the result window, and auto-close of the result window.
 * Show(true) sets the game state and calls InitWindow, which hides every seat. PlayerEnter then
 * fills one seat from SceneManager user data. For the local player it also caches the gun, the
 * seat index, the ticket label and the room's gun ID list, which changeGun steps through.
 * onPlayerInfoChange, UserLeave and showResultWin apply server updates afterwards.
 */
using UnityEngine;
using FishStructs;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// The static instance field holds whichever GameWindow ran Awake last, and Instance returns it.
/// </summary>
public class GameWindow : MonoBehaviour
{
	/// <summary>
	/// 游戏是否结束到了倒计时窗口
	/// </summary>
	public bool isGameOver = false;
	/// <summary>
	/// 0 表示普通房间
	/// 1 表示比赛房间
	/// </summary>
	public int gameType = 0;
	/// <summary>
	/// This is the child named Window, found in Awake. Show toggles only this child, so this
	/// component stays enabled while the window is hidden.
	/// </summary>
	private GameObject gobjWindow;
	
	#region GameObject variable
	/// <summary>
	/// The widget top left.  玩家座位图片，位于房间左上方
	/// </summary>
	public GameObject widgetTopLeft;
	/// <summary>
	/// The widget top right.  玩家座位图片，位于房间右上方
	/// </summary>
	public GameObject widgetTopRight;
	/// <summary>
	/// The widget buttom right.  玩家座位图片，位于房间右下方
	/// </summary>
	public GameObject widgetButtomRight;
	/// <summary>
	/// The widget buttom left.  玩家座位图片，位于房间左下方
	/// </summary>
	public GameObject widgetButtomLeft;
	/// <summary>
	/// The window count down.  倒计时（例如，子弹不足的时候）
	/// </summary>
	public GameObject windowCountDown;
	/// <summary>
	/// The widget button leave. 离开按钮
	/// </summary>
	public GameObject widgetButtonLeave;
	/// <summary>
	/// The btn add.  加按钮
	/// </summary>
	public GameObject btnAdd;
	/// <summary>
	/// The btn reduce. 减按钮
	/// </summary>
	public GameObject btnReduce;
	/// <summary>
	/// The btn online gift. 在线礼包按钮
	/// </summary>
	public GameObject btnOnlineGift;
	/// <summary>
	/// The btn shop. 商店按钮
	/// </summary>
	public GameObject btnShop;
	/// <summary>
	/// The btn exchage.
	/// </summary>
	public GameObject btnExchage;
	/// <summary>
	/// Update writes the ready text into the first label and the countdown into the second,
	/// clearing the other one each frame.
	/// </summary>
	public UILabel  onlineGiftStatusLabel;
	public UILabel  onlineGiftStatusLabel2;
	/// <summary>
	/// The light edge is turned on only when a gift can be claimed.
	/// </summary>
	public GameObject onlineGiftLightEdge;
	
	public GameObject resultWin;
	public GameObject resultConfirm;
	public UILabel goldLabel; 
	public GameObject btnChallenge;
	/// <summary>
	/// _setPlayerScore indexes this list by seat number, so it needs one label per seat that is
	/// used.
	/// </summary>
	public List<UILabel> scoreList= new List<UILabel>();
	public GameObject matchInfo;    
	public UILabel   scoreLabel;		//match info 
	public UILabel gameTimeLabel;     //比赛剩余时间
	
	public GameObject btnHelp;
	public GameObject panelHelp;
	public GameObject btnCloseHelp;
	public GameObject pkBtn;
	/// <summary>
	/// This is the Notify child of pkBtn. onPvpStatusChange switches it on or off.
	/// </summary>
	private GameObject pvpGameNotify;
	#endregion
	
	private GameObject _playerSeat;
	/// <summary>
	/// The _gun object. 玩家发射炮弹的炮台
	/// </summary>
	public GameObject _gunObj;

	private GameObject _gunRes;
	private Gun _gunScript;
	private UILabel _ticketLabel;
	
	private SetWindow set;
	private CountDownWindow countdown;
	
	/// <summary>
	/// It is set only in PlayerEnter for the local player. PlayerSeat, changeGun() and
	/// updatePlayerGold read it.
	/// </summary>
	private int _seatIndex;		//玩家自己的座位号
	/// <summary>
	/// After _initGunIdList this equals _gunIdList.Count, and changeGun(int) wraps _curGunIdIndex
	/// into the range 0 to count - 1.
	/// </summary>
	private int _gunIdCount;	//已经满足要求的炮台数量
	private int _curGunIdIndex=0;	//现在正在使用的炮台在炮台列表中的索引
	private int _gunLevel;	//炮台的级别
	/// <summary>
	/// PlayerEnter copies the room's putBullet value into this field.
	/// </summary>
	public int addBulletNum = 0; 
	
	/// <summary>
	/// true, 在计时
	/// false, 计时已经停止
	/// </summary>
	public bool reflashTime = false;
	private int _curGiftIndex;	//正领取的第几个在线礼包
	private int _onlineTime = 0;

	/// <summary>
	/// Seconds left until the current online gift can be claimed.
	/// </summary>
	private float _leftTime = 0.0f;
	private float _gameLeftTime = 0.0f;	
	private bool isCountdown = false;
    /// <summary>
    /// Seconds before the result window closes itself. showResultWin and challengeAgain reset it to
    /// 10.
    /// </summary>
    private float _closeCountdown = 10.0f;	
	private bool _isCloseCountdown = false;
	public  UILabel closeTimeLabel;
	
	/// <summary>
	/// Remaining room time shown on the result window. It only counts down while
	/// _bRoomTimeCountdown is true.
	/// </summary>
	private float _roomLeftTime = 0.0f;
	private bool _bRoomTimeCountdown = false;
	private UILabel _roomTimeLabel;	//比赛：结算窗口中剩余倒计时
	
	private static GameWindow instance = null;
	
	private List<uint> _gunIdList = new List<uint>();
	/// <summary>
	/// Update reuses this builder every frame, and setting Length to 0 empties it before each
	/// append.
	/// </summary>
	private StringBuilder updateInfo = new StringBuilder();

	/// <summary>
	/// Gets the player seat. 玩家自己的座位号
	/// </summary>
	/// <value>The player seat.</value>
	public int PlayerSeat {
		get{ return _seatIndex;}
	}
	
	/// <summary>
	/// Gets the instance. 静态变量，返回该窗口自身的gameobject上的该脚本的实例
	/// </summary>
	/// <value>The instance.</value>
	public static GameWindow Instance {
		get{ return instance;}
	}
	
	/// <summary>
	/// Show the specified visible. 显示或是隐藏窗口
	/// </summary>
	/// <param name="visible">If set to <c>true</c> visible.</param>
	public void Show(bool visible){
		// InitWindow runs on every show, so all seats are hidden again until PlayerEnter fills
		// them.
		gobjWindow.SetActive(visible);     
		if(visible){
			MainApp.Instance.SetGameState(GAME_STATE.GAME_STATE_GAMESENCE);
			InitWindow();		//游戏界面初始化，各座位显示哪些按钮等等操作
		}
	}
	
	/// <summary>
	/// Awake this instance.  跟Start差不多，可以参看脚本生命周期
	/// </summary>
	void Awake () {
		instance = this;
	 	// These lookups need children named Window, TimeLabel and Notify. If any is missing,
	 	// .gameObject or GetComponent throws here.
	 	countdown = windowCountDown.GetComponent<CountDownWindow>();
		gobjWindow = transform.Find("Window").gameObject;
		_roomTimeLabel = resultWin.transform.Find("TimeLabel").GetComponent<UILabel>();
		pvpGameNotify = pkBtn.transform.Find("Notify").gameObject;

		// Each handler ignores the clicked GameObject and calls a private method. Assigning
		// onClick replaces any earlier handler on that listener.
		UIEventListener.Get(btnAdd).onClick = delegate(GameObject go){
			this.addBullet();
		};
		UIEventListener.Get(btnReduce).onClick = delegate(GameObject go){
			this.reduceBullet();
		};
		UIEventListener.Get(btnOnlineGift).onClick = delegate(GameObject go){
			this.onlineGift();
		};
		UIEventListener.Get(btnShop).onClick = delegate(GameObject go){
			this.Shop();
		};
		UIEventListener.Get(btnExchage).onClick = delegate(GameObject go){
			this.exchnge();
		};
		UIEventListener.Get(widgetButtonLeave).onClick = delegate(GameObject go){
			this.LeaveGame();
		};
		UIEventListener.Get(resultConfirm).onClick = delegate(GameObject go){
			this.hideResultWin();
		};
		UIEventListener.Get(btnHelp).onClick = delegate(GameObject go) {
			this.panelHelp.SetActive(true);
		};
		UIEventListener.Get(btnCloseHelp).onClick = delegate(GameObject go) {
			this.panelHelp.SetActive(false);
		};
		
		UIEventListener.Get(btnChallenge).onClick = delegate(GameObject go){
			this.challengeAgain();
		};
		
		UIEventListener.Get(pkBtn).onClick = delegate(GameObject go) {
			this.onPkBtnClick();
		};
		btnShop.SetActive(false);		//暂时先不显示商店按钮，test结束后再显示
	}

	// Use this for initialization
    void Start()
    {
        // Handlers are added in Start and removed in OnDestroy, so events still arrive while the
        // GameObject is disabled.
        Singleton<HallManager>.instance.onUserInfoChanged += _setPlayerTicket;
        Singleton<RoomManager>.instance.OnRankChanged += refreshScore;
        Singleton<PvpManager>.instance.OnPvpStatusChange += onPvpStatusChange;
    }
	
	void OnDestroy() {
        Singleton<HallManager>.instance.onUserInfoChanged -= _setPlayerTicket;
        Singleton<RoomManager>.instance.OnRankChanged -= refreshScore;
        Singleton<PvpManager>.instance.OnPvpStatusChange -= onPvpStatusChange;
	}
	
	/// <summary>
	/// Update this instance.  经过一段时间间隔后，完成一些操作，除了读秒，不要用这个来判断其他事情....
	/// </summary>
	void Update () 
	{		
		// Online gift timer. Each frame subtracts deltaTime, and the frame it goes negative it
		// clamps to 0, stops, shows the ready text and lights the edge. For example, 0.01 s left
		// with a 0.016 s frame gives -0.006, which triggers the ready state.
		if (reflashTime) 
		{
			_leftTime -= Time.deltaTime;
			if (_leftTime < 0.0f) 
			{
				_leftTime = 0.0f;
				reflashTime = false;
 
                onlineGiftStatusLabel.text = LanguageMgr.getValue(130028);
				onlineGiftStatusLabel2.text = string.Empty;
                onlineGiftLightEdge.SetActive(true);
				reflashTime = false;
			} 
			else 
			{
				string _onlineGiftTime = QwCountdown.TimeCountdown(_leftTime);
				updateInfo.Length = 0;
				updateInfo.AppendFormat("{0}", _onlineGiftTime);
                onlineGiftStatusLabel2.text = updateInfo.ToString();
				onlineGiftStatusLabel.text = string.Empty;
				onlineGiftLightEdge.SetActive(false);
			}
		}

		// Match timer. Unlike the gift timer, the label is rewritten even on the frame it reaches
		// zero, so it ends on a displayed 0.
		if (isCountdown)
		{
			_gameLeftTime -= Time.deltaTime;
			if(_gameLeftTime < 0f){
				_gameLeftTime = 0f;
				isCountdown = false;
			}
			updateInfo.Length = 0;
			// The [ffff00]...[-] markup colours the remaining time yellow in the NGUI label.
			updateInfo.AppendFormat(LanguageMgr.getValue(130033) + "[ffff00]{0}[-]", QwCountdown.TimeCountdown(_gameLeftTime));
			gameTimeLabel.text = updateInfo.ToString();
		}
		
		// Room timer on the result window. It clamps to 0 and stops, and the label is still
		// written on that final frame.
		if (_bRoomTimeCountdown) {
			_roomLeftTime -= Time.deltaTime;
			if (_roomLeftTime < 0.0f) {
				_bRoomTimeCountdown = false;
				_roomLeftTime = 0.0f;
			} 
			_roomTimeLabel.text = QwCountdown.TimeCountdown(_roomLeftTime);
		}
		
        // After 10 s the result window closes through hideResultWin. The label shows the
        // rounded-up seconds, so 9.3 shows "10" and 0.2 shows "1".
        if (_isCloseCountdown)
        {
            _closeCountdown -= Time.deltaTime;
            if (_closeCountdown < 0.0f)
            {
                _isCloseCountdown = false;
                _closeCountdown = 0.0f;
                hideResultWin();
            }
            closeTimeLabel.text = Mathf.Ceil(_closeCountdown).ToString();
        }
	}

	public void OnEnable() {
		// Reads the current PvpManager status on every enable. This includes the first enable,
		// which runs before Start adds the status handler.
		onPvpStatusChange(Singleton<PvpManager>.instance.statusInfo);
	}

	void OnDisable() {
		// Disabling resets the top score text to 0, hides the result window, stops the auto-close
		// timer and closes the help, shop, settings and exchange panels.
		scoreLabel.text = LanguageMgr.getValue(130036)+"[ffff00]"+0+"[-]";
		resultWin.SetActive(false);
		_isCloseCountdown = false;
		resetWindow ();
	}

	private void resetWindow() {
		panelHelp.SetActive(false);
		ShopPanel.Instance.Show(false);
		SetWindow.Instance.Show(false);
		ExchangePanel.instance.Show(false);
	}
	
	/// <summary>
	/// A null status is ignored. Only NOT_START and BE_STARTING change the badge, so any other
	/// status leaves it as it was.
	/// </summary>
	private void onPvpStatusChange(protoRoomStatusNewRespone info) {
		if (info == null) {
			return;
		}
		if (info.status == RoomStatus.ROOM_STATUS_NOT_START) {
			pvpGameNotify.SetActive(false);
		} else if(info.status == RoomStatus.ROOM_STATUS_BE_STARTING){
			pvpGameNotify.SetActive(true);
		}
	}

	/// <summary>
	/// Opens the online gift window.  打开在线礼包窗口
	/// </summary>
	private void onlineGift()
	{
		OnlineGiftPanel.instance.showPanel(true);
	}

	private void Shop(){
		HallWindow.Instance.ShopWin();
	}

	private void exchnge(){
		Singleton<WebExchangeMgr>.instance.open();
	}

	private void onPkBtnClick() {
		HallController.Instance.NowWin = HallSunWin.PK;
	}
	
	private void _initGunIdList() {
		_gunIdList.Clear();
		string gunList = Singleton<SceneManager>.instance.roomData.gunList;
		// An empty list sets _gunIdCount to 0. Each entry must parse as uint or
		// Parse throws.
		if(gunList.Length < 1) {
			_gunIdCount = 0;
			return;
		}
		// Entries are split on ';', so "1;2;3" yields three IDs and _gunIdCount becomes 3.
		string[] guns = gunList.Split(';');
		int len = guns.Length;
		for(int i= 0;i<len;i++){
			_gunIdList.Add(uint.Parse(guns[i]));
		}
		_gunIdCount = _gunIdList.Count;
	}
	
	/// <summary>
	/// Sets the online gift status.  设置在线礼包状态，从从管家PC端接受了聊天频道的在线礼包信息后，就会调用这个方法
	/// Step 1 在线礼包，已经领取了所有的奖励：
	/// Step 2 在线礼包，已经领取了现有的奖励，正在计时下一个奖励
	/// Step 3 在线礼包，有奖励可以领取
	/// </summary>
	public void setOnlineGiftStatus()
	{		
		_onlineTime = Singleton<GiftManager>.instance.onlineTime;
		int _actKey = Singleton<GiftManager>.instance.actKey;
		
		// An actKey of 0 hides the gift button, its status label and the light edge.
		if(_actKey == 0){
			onlineGiftStatusLabel.gameObject.SetActive(false);
			onlineGiftLightEdge.SetActive(false);
			btnOnlineGift.SetActive(false);
		}
		
		List<ActivityData> _data = Singleton<DataManager>.instance.getOnlineGiftList();
		// Finds the gift entry whose actKey matches. If none matches, _curGiftIndex keeps its
		// value from an earlier call, which is 0 at first.
		for(int i = 0; i < _data.Count; i++)
		{
			if((long)_data[i].actKey == _actKey)
			{
				_curGiftIndex = i;
				break;
			}
		}
		
		// Remaining time is the gift's actValue minus seconds already online. For example, 600 and
		// 450 give 150 s and start the Update timer. 600 and 600 give 0 and show the claimable
		// text at once.
		_leftTime = (int)_data[_curGiftIndex].actValue - _onlineTime;
		if (_leftTime > 0)
		{
			string _onlineGiftTime = QwCountdown.TimeCountdown(_leftTime);
			onlineGiftStatusLabel2.text=_onlineGiftTime;			
			onlineGiftLightEdge.SetActive(false);
			reflashTime = true;
		}
		else
		{
			onlineGiftStatusLabel.text=LanguageMgr.getValue(130030);
			onlineGiftLightEdge.SetActive(true);
			reflashTime = false;
		}
	}
	
	/// <summary>
	/// Inits the window.  游戏界面初始化，各座位显示哪些按钮等等操作
	/// </summary>
	public void InitWindow () {
		// A roomFlag of 0 means a normal room. Any other value makes gameType 1, a match room.
		if (Singleton<SceneManager>.instance.roomData.roomFlag == 0) {
			gameType = 0;
		} else {
			gameType = 1;
		}
		countdown.Show(false);
		// In normal rooms the shop stays hidden, and the gift label follows the ONLINE_GIFT switch
		// from FlagManager.
		if (gameType != 1) {
			btnShop.SetActive(false);
			this.onlineGiftStatusLabel.gameObject.SetActive(Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.ONLINE_GIFT));
		}
		// Hides all four seats. PlayerEnter shows the occupied ones again.
		for (int i=0;i<4;i++) {
			GetPlayerSeat((uint)i).SetActive(false);
		}
		showBtnExchange(false);
	}
	
	/// <summary>
	/// Gets the player seat.  获得玩家座位上对应的UI节点（Game Object）
	/// </summary>
	/// <returns>The player seat. GameObject &</returns>
	/// <param name="seat">Seat. 0<=seat<4</param>
	public GameObject GetPlayerSeat(uint seat) {
		// Seat numbers 0 to 3 map to the four corner widgets. Any other value returns null, and
		// callers that use the result directly, such as setBulletLabel, PlayerEnter and UserLeave,
		// then throw.
		switch (seat) {
			case 0 : return widgetTopLeft;
			case 1 : return widgetTopRight;
			case 2 : return widgetButtomRight;
			case 3 : return widgetButtomLeft;
			default: return null;
		}
	}
	
	/// <summary>
	/// Sets the gun show.  玩家加入了桌子
	/// </summary>
	/// <param name="iseat">Iseat.</param>
	/// <param name="visible">If set to <c>true</c> visible.</param>
	public void SetGunShow(int iseat,bool visible,int gunID) {
		// The gun's parent is the base holding the Background art and the GunControl child.
		// Showing it picks the base art by whether the seat is the local player's, then sets the
		// gun ID.
		GameObject _gunBase = FireMgr.Instance.GetGun(iseat).transform.parent.gameObject;
		
		if (_gunBase == null) {
			return;
		}
		
		_gunBase.SetActive(visible);
		if (visible) {
			Gun _gun = _gunBase.transform.Find("GunControl").GetComponent<Gun>();
			
			bool isSelf = (iseat==Singleton<SceneManager>.instance.mySeat);
			setGunBase(_gunBase, isSelf);
			_gun.setGun(gunID,isSelf,false);
		}
		
		// The seat's button is the inverse of the gun: it is hidden while a gun is shown and shown
		// again when the gun is hidden.
		SeatController.instance.setButtonActive(iseat,!visible);
		

	}
	
	/// <summary>
	/// Exactly one of the two base images is active: Gun_Base1 for the local player and Gun_Base2
	/// for others.
	/// </summary>
	private void setGunBase(GameObject obj, bool isSelf) {
		GameObject b1 = obj.transform.Find("Background/Gun_Base1").gameObject;
		GameObject b2 = obj.transform.Find("Background/Gun_Base2").gameObject;
		if (isSelf) {
			b1.SetActive(true);
			b2.SetActive(false);
		} else {
			b1.SetActive(false);
			b2.SetActive(true);
		}
	}
	
	/// <summary>
	/// Gets the level of the gun by I.  根据炮台的ID获得炮台的级别
	/// </summary>
	/// <returns>The gun level by I.</returns>
	/// <param name="gunID">Gun I.</param>
	public static int getGunLevelByID(int gunID) {
		// Unknown gun IDs return -1.
		GunData data = Singleton<DataManager>.instance.getGun(gunID);
		if (data != null)
		{
			return data.gunLevel;
		}
		return -1;
	}
	
	/// <summary>
	/// Changes the gun.   改变炮台
	/// </summary>
	/// <param name="type">Type可以为1，或者-1，1表示加炮，-1表示减炮，即减炮倍。大于0表示按照加炮的方式遍历，小于0，cur指针自减，直到0（就算子弹不够也是可以切到0的）
	/// </param>
	public void changeGun(int type) {
		// Does nothing while SceneManager.CanChangeGun is false, and onPlayerInfoChange sets it
		// back to true when the server reports a new gun level. Otherwise the index moves by type
		// and wraps. With 3 guns, index 2 + 1 becomes 0 and index 0 - 1 becomes 2.
		if (!Singleton<SceneManager>.instance.CanChangeGun) {
			return;
		}	
		_curGunIdIndex+=type;
		if (_curGunIdIndex>=_gunIdCount) {
			_curGunIdIndex = 0;
		}
		if (_curGunIdIndex<0) {
			_curGunIdIndex = _gunIdCount-1;
		}	
		
		// The gun is set locally before the request goes out, so the display changes without
		// waiting for the server reply.
		int gunId = (int)_gunIdList[_curGunIdIndex];
		_gunScript.setGun(gunId,true,false);		
        _gunLevel = getGunLevelByID(gunId);
		
		//获得服务器数据信息
		GameObject _gameObject = GetPlayerSeat((uint)Singleton<SceneManager>.instance.mySeat);
		Singleton<SceneManager>.instance.reqChangeGun(_gunIdList[_curGunIdIndex]);
	}

    /// <summary>
    /// Walks down from the current index to the first lower gun whose level does not exceed the
    /// player's bullet count. For example, levels [1, 10, 50] at index 2 with 20 bullets stop at
    /// index 1. It returns false without sending a request when already at index 0 or when changes
    /// are blocked.
    /// </summary>
    public bool changeGun() {
        if (_curGunIdIndex == 0 || !Singleton<SceneManager>.instance.CanChangeGun) {
            return false;
        }

        FishStructs.GameUserData userData;
        userData = Singleton<SceneManager>.instance.getUserData(_seatIndex);

        bool find = false;
        int gunId = 0;
        while (_curGunIdIndex > 0)
        {
            _curGunIdIndex--;
            gunId = (int)_gunIdList[_curGunIdIndex];

            _gunLevel = getGunLevelByID(gunId);
            if (_gunLevel <= userData.bullet)
            {
                find = true;
                break;
            }
        }

		
		//获得服务器数据信息
		GameObject _gameObject = GetPlayerSeat((uint)Singleton<SceneManager>.instance.mySeat);
		// The request is sent even when no gun qualified. In that case the loop has run down to
		// index 0 and find stays false.
		Singleton<SceneManager>.instance.reqChangeGun(_gunIdList[_curGunIdIndex]);
        return find;
	}

	/// <summary>
	/// onPlayerInfoChange later reads this label back with int.Parse, so it must always hold a
	/// plain integer.
	/// </summary>
	private void setGunLevelLabel(GameObject seatObj,int level){
		UILabel gunlable = seatObj.transform.Find("GunLevelLabel").GetComponent<UILabel>();
		gunlable.text = level.ToString();
	}

	private void addBullet(){
		// reqChangeBullet receives 1 from the add button and 2 from the reduce button.
		Singleton<SceneManager>.instance.reqChangeBullet(1);
	}
	
	private void reduceBullet(){
		Singleton<SceneManager>.instance.reqChangeBullet(2);		
	}

	/// <summary>
	/// Match rooms and normal rooms use different confirmation texts. The player leaves only when
	/// _confirmLeave runs from the yes answer.
	/// </summary>
	public void LeaveGame()
	{
		string msg = string.Empty;
		if(gameType == 1){
			msg = LanguageMgr.getValue(130464);
		}else{
			msg = LanguageMgr.getValue(130037);
		}
		NotifyWindow.instance.showMessage(msg,NotifyType.yesNo,_confirmLeave,true);
	}

	/// <summary>
	/// Sends the leave request, hides the charge notice and switches the game state to the hall, in
	/// that order.
	/// </summary>
	private void _confirmLeave()
	{
		//发送离开游戏房间消息
		Singleton<SceneManager>.instance.reqLeaveGame();
		GameNotify.instance.hideMobileChargeNotify();
		MainApp.Instance.SetGameState(GAME_STATE.GAME_STATE_HALL);
		DebugProcess.addLog("RocketRocketRocketRocketRocketRocketRocket:::::::::" + Singleton<SceneManager>.instance.bulletCount);
	}

	/// <summary>
	/// Controls the score label show.  展示玩家的Score Label（包括头和括号）
	/// </summary>
	/// <param name="bShow">If set to <c>true</c> b show.</param>
	private void _showScoreLabel(GameObject obj,bool bShow) {
		GameObject scoreLabel = obj.transform.Find("PlayerInfo/ScoreLabel").gameObject;
		scoreLabel.SetActive(bShow);
	}
	
	/// <summary>
	/// 显示比赛时的准备赛币
	/// </summary>
	/// <param name="seatObj">Seat object.</param>
	/// <param name="bShow">If set to <c>true</c> b show.</param>
	private void _showGoldLabel(GameObject seatObj,bool bShow) {
		// GoldLabel hangs directly under the seat object, while the score and ticket labels sit
		// under PlayerInfo.
		GameObject gobjGold = seatObj.transform.Find("GoldLabel").gameObject;
		gobjGold.SetActive(bShow);
	}
	
	/// <summary>
	/// Shows the ticket label  显示话费券
	/// </summary>
	/// <param name="seatObj">Seat object.</param>
	/// <param name="bShow">If set to <c>true</c> b show.</param>
	private void _showTicketLabel(GameObject seatObj,bool bShow) {
		GameObject gobjTicket = seatObj.transform.Find("PlayerInfo/TicketLabel").gameObject;
		gobjTicket.SetActive(bShow);
	}
	
	/// <summary>
	/// Controls the gun change button show.  展示换炮台的按钮（"+-"的那两个按钮），加法和减法
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="bShow">If set to <c>true</c> b show.</param>
	private void _showGunChangeButton(GameObject obj, bool bShow) {
		// onClick is assigned rather than added, so showing the buttons repeatedly does not stack
		// handlers.
		GameObject gun_Add = obj.transform.Find("GunChangeButton/Add").gameObject;
		GameObject gun_Sub = obj.transform.Find("GunChangeButton/Sub").gameObject;
		gun_Add.SetActive(bShow);
		gun_Sub.SetActive(bShow);
		if (bShow) {
			UIEventListener.Get(gun_Add).onClick = delegate(GameObject go){
				this.changeGun(1);
			};
			UIEventListener.Get(gun_Sub).onClick = delegate(GameObject go){
				//以-1的形式去调用changeGun函数，表示降炮台
				this.changeGun(-1);
			};
		}
	}
	
	
	/// <summary>
	/// Sets the bullet label. 设置不同座位上的子弹数量
	/// </summary>
	/// <param name="seatIndex">Seat index.</param>
	/// <param name="num">Number.</param>
	public void setBulletLabel(uint seatIndex, uint num) {
		// seatIndex must be 0 to 3, because GetPlayerSeat returns null otherwise.
		GameObject gobjTmp = GetPlayerSeat(seatIndex);
		UILabel lblBullet = gobjTmp.transform.Find("PlayerInfo/BulletLabel").GetComponent<UILabel>();
		lblBullet.text = num.ToString();
	}
	
	/// <summary>
	/// Refreshs my gold. 刷新自己的赛币显示
	/// </summary>
	public void refreshMyGold() {
		// Uses SceneManager.mySeat, while updatePlayerGold uses the cached _seatIndex.
		GameObject selfObj = GetPlayerSeat((uint)Singleton<SceneManager>.instance.mySeat);   
		if (selfObj != null) {
			_setPlayerGold(selfObj, Global.userInfo.coin);
		}
	}
	
	/// <summary>
	/// Sets the one gold. 设置一个玩家比赛币
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="gold">Gold.</param>
	private void _setPlayerGold(GameObject obj, uint gold) {
		UILabel lblGold = obj.transform.Find("GoldLabel").GetComponent<UILabel>();
		lblGold.text = gold.ToString();
	}
	
	/// <summary>
	/// Shows the gold label.   展示金币的tag（Gold：这个词）
	/// </summary>
	/// <param name="seatObj">Seat object.</param>
	/// <param name="bShow">If set to <c>true</c> b show.</param>
	private void _showPlayerGold(GameObject obj, bool bShow) {
		GameObject gobjGold= obj.transform.Find("GoldLabel").gameObject;
		gobjGold.SetActive(bShow);
	}
	
	private void _setPlayerInfoPosition(GameObject obj) {
		GameObject player = obj.transform.Find("PlayerInfo").gameObject;
		// Keeps the x position of PlayerInfo and sets y and z to 0.
		player.transform.localPosition =new Vector3(player.transform.localPosition.x,0f,0f);
	}
	
	private void _setPlayerScore(uint seatIndex, uint score) {
		scoreList[(int)seatIndex].text = score.ToString();
	}
	
	/// <summary>
	/// Sets the player ticket. 设置话费券
	/// </summary>
	private void _setPlayerTicket() {
		if (_ticketLabel != null) {
			// The displayed value is ticket plus stones, so 30 tickets and 5 stones show 35. The
			// null check covers user info events that arrive before PlayerEnter has cached the
			// label.
			_ticketLabel.text = (Global.userInfo.ticket+Global.userInfo.stones).ToString();
		}
	}
	
	/// <summary>
	/// 接收服务器下发的玩家自己的金币更新通知
	/// </summary>
	private void updatePlayerGold() {
		GameObject _gameObject = GetPlayerSeat((uint)_seatIndex);
		UILabel _lblGold = _gameObject.transform.Find("PlayerInfo/BulletLabel").GetComponent<UILabel>();
		_lblGold.text = Global.userInfo.coin.ToString();
	}
	
	/// <summary>
	/// Raises the player info change event.  监听到了玩家信息的改变
	/// </summary>
	/// <param name="user">User.</param>
	public void onPlayerInfoChange(FishStructs.GameUserData user) {
		//底层也应该做了改变，将内部的数据进行了改变
		//程序执行到这个函数，可能是高层想要做的事情，当前游戏窗口根据来自服务器下发的消息进行状态的改变
		_gunLevel = getGunLevelByID(user.gunid);
		GameObject gobjTmp = GetPlayerSeat(user.seatid);
		
		// The previous level is read back from the seat's GunLevelLabel. Only when it differs does
		// the window unblock gun changes, redraw the gun and, for the local player, move
		// _curGunIdIndex to the server's gun ID.
		int _gunLevelOld = int.Parse(gobjTmp.transform.Find("GunLevelLabel").GetComponent<UILabel>().text);
		if (_gunLevel != _gunLevelOld) {
			Singleton<SceneManager>.instance.CanChangeGun = true;
			
			setGunLevelLabel(gobjTmp, _gunLevel);
			SetGunShow((int)user.seatid,true,user.gunid);	
			if (user.uin == Global.userInfo.uin) {
				//更新炮台索引，和炮台ID索引
				for (int i=0;i<_gunIdList.Count;i++) {
					if (_gunIdList[i] == user.gunid) {
						_curGunIdIndex = i;
						break;
					}
	
				}
			}
		}
        // The bullet label is refreshed on every call, whether or not the level changed.
        setBulletLabel(user.seatid, user.bullet);
        // In match rooms, only the local player's score goes to PvpGameInfoPanel.
        if (gameType == 1)
        {
            if (user.uin == Global.userInfo.uin)
            {
                PvpGameInfoPanel.instance.setPlayerScore(user.score);
            }
        }
        
	}
	
	/// <summary>
	/// Players the enter.  Method 3 玩家进入游戏场景房间，游戏房间界面GameWindow+NetController
	/// </summary>
    /// <param name="iseatno"> [0四个座位] no::{0,1,2,3}, iseatno::{ 2, 3, 0, 1} 【这个是与实际座位的对应关系，这些只是在UI上显示的】
	public void PlayerEnter(int iseatno,bool showMask) {
		// An empty seat has no user data, and the method returns without touching the UI.
		FishStructs.GameUserData user = Singleton<SceneManager>.instance.getUserData(iseatno);
		if (user == null) {
			return;
		}
		
		int roomID = Singleton<SceneManager>.instance.roomData.roomID;
		RoomData data= Singleton<DataManager>.instance.getRoom(roomID);
		// getRoom's result is used without a check, so the room ID must exist in DataManager.
		addBulletNum = data.putBullet;
		
		//显示用户信息			
		GameObject gobjTmp = GetPlayerSeat((uint)iseatno);
		gobjTmp.SetActive(true);		
		
		// Local player branch. It clears isGameOver, shows the optional guide mask, plays the
		// seat, gun and background tweens from the start, and caches the gun script, seat index,
		// PlayerInfo node and ticket label.
		if (user.uin == Global.userInfo.uin) {		//如果是自己
			//重置游戏是否结束参数
			isGameOver = false;
			if(showMask)
			{
				//显示新手引导
				SeatGuidePanel.instance.showMask(iseatno,data.roomName);
			}
			
			gobjTmp.GetComponent<TweenPosition>().ResetToBeginning();
			gobjTmp.GetComponent<TweenPosition>().PlayForward();
			
			_gunObj =FireMgr.Instance.GetGun(iseatno);
			_gunObj.GetComponent<TweenPosition>().ResetToBeginning();
			_gunObj.GetComponent<TweenPosition>().PlayForward();
			
			TweenPosition t1 = _gunObj.transform.parent.transform.Find("Background").GetComponent<TweenPosition>();
			t1.ResetToBeginning();
			t1.PlayForward();
			
			_gunScript = _gunObj.GetComponent<Gun>();
			_seatIndex = (int)user.seatid;	
			_playerSeat = GetPlayerSeat(user.seatid).transform.Find("PlayerInfo").gameObject;
			
			_ticketLabel = _playerSeat.transform.Find("TicketLabel").GetComponent<UILabel>();
			
			//设置话费券
			_ticketLabel.text = (Global.userInfo.ticket+Global.userInfo.stones).ToString();
			// _initGunIdList must run before the index search below and before any changeGun call.
			_initGunIdList();
			if (gameType == 1) {
				_showGoldLabel(gobjTmp,false);
				_showTicketLabel(gobjTmp,false);
			}
			else {
				_showTicketLabel(gobjTmp,true);
			}
			// Finds the current gun in the list. If it is not there, _curGunIdIndex keeps its
			// earlier value.
			for (int i=0;i<_gunIdCount;i++) {
				if (_gunIdList[i] == user.gunid) {
					_curGunIdIndex = i;
					break;
				}
			}
			// Change buttons appear only when there are at least two guns to cycle through.
			if (_gunIdCount<2) {
				_showGunChangeButton(gobjTmp,false);
			}
			else {
				_showGunChangeButton(gobjTmp,true);
			}
			// The PK button is hidden once the local player has a seat.
			pkBtn.SetActive(false);
		}else {												//玩家进入桌子，但不是自己
			// Other players never show change buttons, gold or ticket.
			_showGunChangeButton(gobjTmp,false);
			_showGoldLabel(gobjTmp,false);
			_showTicketLabel(gobjTmp,false);
		}
		
		//显示玩家是否已经加入了炮台
		SetGunShow(iseatno,true,(int)user.gunid);

        //设置炮数
		_gunLevel = getGunLevelByID(user.gunid);
		setGunLevelLabel(gobjTmp, _gunLevel);

        //设置子弹数量
        setBulletLabel(user.seatid, user.bullet);
        
		//显示玩家昵称
		gobjTmp.transform.Find("PlayerInfo/NameLabel").GetComponent<UILabel>().text = user.name;
		
		//隐藏积分
		_showScoreLabel(gobjTmp,false);
		
		matchInfo.SetActive(false);
		GameNotify.instance.Show(true);
		_setPlayerInfoPosition(gobjTmp);
	}
	
	public void CountDown(bool visible) {
		// The countdown window is used only outside match rooms.
		if (gameType != 1) {
			countdown.Show(visible);
		}
	}
	
	public void UserLeave(int iseat) {
		// Hides the seat and its gun base. SetGunShow then shows the seat's button again.
		GetPlayerSeat((uint)iseat).SetActive(false);
		SetGunShow(iseat,false,0);
	}
	
	public void GameMessage(string msg) {
		NotifyWindow.instance.showMessage(msg,NotifyType.confirm);
	}
	
	/// <summary>
	/// Shows the result window.  显示游戏结束的界面
	/// </summary>
	/// <param name="score">Score.</param>
	/// <param name="rank">Rank.</param>
	/// <param name="time">Time.</param>
	/// <param name="cost">Cost.</param>
	public void showResultWin(int score,int rank,float time,uint cost) {
        // Starts the 10 s auto-close and marks the game over. The room timer runs only when time
        // is positive, and its label is written now instead of waiting for Update.
        _closeCountdown = 10.0f;
        _isCloseCountdown = true;
		
		isGameOver = true;
		
		resultWin.SetActive(true);
		_roomLeftTime = time;
        if (time > 0.0f)
        {
            _bRoomTimeCountdown = true;
        }
        _roomTimeLabel.text = QwCountdown.TimeCountdown(_roomLeftTime);
		resultWin.transform.Find("ScoreLabel").GetComponent<UILabel>().text = score.ToString();
		resultWin.transform.Find("RankLabel").GetComponent<UILabel>().text = rank.ToString();
		setChallengeGold(cost);
	}
	
	/// <summary>
	/// Both the confirm button and the auto-close reach this method. It leaves the scene, stops
	/// both result timers, requests rooms for the challenge area, opens the challenge window and
	/// switches to the hall state.
	/// </summary>
	private void hideResultWin() {
		_isCloseCountdown = false;
		Singleton<SceneManager>.instance.leaveScene();
		resultWin.SetActive(false);
        _bRoomTimeCountdown = false;
		GameController.Instance.Leave();
		Singleton<RoomManager>.instance.reqRoom(Singleton<HallManager>.instance.challengeArea.area_id);
		HallController.Instance.ChangeWindow(HallSunWin.Challenge);
		MainApp.Instance.SetGameState(GAME_STATE.GAME_STATE_HALL);
	}
	
	public void setGameTime(float leftTime) {
		_gameLeftTime = leftTime;
		// The label is written once without the yellow markup. Update adds the markup from the
		// next frame.
		gameTimeLabel.text = LanguageMgr.getValue(130033)+QwCountdown.TimeCountdown(leftTime);
		isCountdown = true;
	}
	
	private void reqHightestScore() {
		// Calls sendRequestScoreMsg after 0.1 s, then every 5 s.
		InvokeRepeating("sendRequestScoreMsg", 0.1f, 5f);
	}
	private void sendRequestScoreMsg() {
		int roomId = Singleton<SceneManager>.instance.roomData.roomID;
		Singleton<RoomManager>.instance.reqAllRankRequest(roomId);
	}
	public void refreshScore(List<RankInfo> rankList) {
		// The first entry's score is shown as the top score. An empty list leaves the label
		// unchanged.
		if (rankList.Count > 0) {
			scoreLabel.text = LanguageMgr.getValue(130036)+"[ffff00]"+rankList[0].score+"[-]";
		}
	}
	
	private void challengeAgain() {
		_isCloseCountdown = false;
		_closeCountdown = 10.0f;
		// roomData is read before leaveScene, and its roomID is used afterwards to re-enter the
		// same room.
		RoomData tmp = Singleton<SceneManager>.instance.roomData;
		Singleton<SceneManager>.instance.leaveScene();
		resultWin.SetActive(false);
		GameController.Instance.Leave();
		Singleton<SceneManager>.instance.reqEnterGame((uint)tmp.roomID);
	}
	
	private void setChallengeGold(uint gold){	//发送瞬间按，如果是0是不显示的，如果相应的者有值那就显示，在结算奖励的文字后面给出相应的金币数
		//将数字转化成文字
		if (gold == 0) {
			goldLabel.gameObject.SetActive(false);
		}
		else {
			goldLabel.gameObject.SetActive(true);
			goldLabel.text = gold.ToString();
		}
	}


	public void showBtnExchange(bool isShow){
		btnExchage.SetActive(isShow);
	}

    public void setPlayerSeat(uint seatId) {

        // Enters the seat without showing the guide mask.
        PlayerEnter((int)seatId, false);
    }
}
