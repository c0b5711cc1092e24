/*
 * Drives an info panel that shows either a Joy event room or a PVP room. Manager events deliver
 * responses to onJoyInfo or onPvpInfo, which fill the labels and cost icon, and setRewardShow
 * rebuilds the reward list from DataManager. _windowType is set by each response handler before
 * any label work, and it decides which labels, buttons, reward cell prefab and help page are used.
 * For Joy rooms, a countdown started by _startCount is advanced in Update from wall-clock ticks;
 * when it runs out it asks JoyWindow to request fresh info. Starting or leaving a game, or a
 * disconnect, closes the rank window.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Note : 游戏信息窗口。
/// </summary>
public class GameInfoWin : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; other windows reach this panel through it, and if several instances wake,
    /// the last one wins.
    /// </summary>
    public static GameInfoWin instance;
    private GameObject win;
    UIScrollView _scrollView;

    //奖励格子
    GameObject grid;
    //乐园奖励数据
    public GameObject joyRewardCell;
    public GameObject pvpRewardCell;

    //排行榜界面
    GameObject _rankWindow;
    UILabel _roomNameLabel;
    UILabel _gameConditionLabel;
    UILabel _gameConditionLabel2;
    UISprite _gameConditionSprite;
    UILabel _rankLabel;
    UILabel _timeLabel;
    UILabel _timeLabel2;

    GameObject _helpBtn;
    GameObject _rankBtn;

    /// <summary>
    /// Reused buffer for the countdown text; callers clear it by setting Length to 0 before
    /// appending.
    /// </summary>
    StringBuilder sbTime = new StringBuilder();

    /// <summary>
    /// Joy reward cells are laid out in two columns, at x 0 or posX, and each row moves down by
    /// cellHeigh, which is negative.
    /// </summary>
    float posX = 385f;
    float cellHeigh = -45f;

    List<RoomData> _joyRoomList = new List<RoomData>();

    /// <summary>
    /// 倒计时剩余时间
    /// </summary>
    public int LeftTime
    {
        get
        {
            return _leftTime;
        }
        set { _leftTime = value; }
    }
    private bool _isStop = true;
    /// <summary>
    /// 倒计时是否结束
    /// </summary>
    public bool IsCoundownStopped
    {
        get
        {
            return _isStop;
        }
        set { _isStop = value; }
    }

    private uint _roomId;
    public uint RoomId
    {
        get { return _roomId; }
        set
        {
            _roomId = value;
        }
    }

    private InfoType _windowType;
    /// <summary>
    /// Setting the type through this property also shows or hides the rank button; the response
    /// handlers write _windowType directly and set the button themselves.
    /// </summary>
    public InfoType InfoWinType
    {
        get { return _windowType; }
        set
        {
            _windowType = value;
            if(_windowType == InfoType.Joy)
            {
                _rankBtn.SetActive(false);
            }
            else
            {
                _rankBtn.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Caches child widgets by fixed hierarchy paths; if a child is renamed or moved, Find returns
    /// null and the chained call throws here.
    /// </summary>
    void Awake()
    {
        instance = this;
        _rankWindow = transform.Find("RankWindow").gameObject;

        grid = transform.Find("Scroll View/RewardGrid").gameObject;
        _scrollView = transform.Find("Scroll View").GetComponent<UIScrollView>();
        _roomNameLabel = transform.Find("Scroll View/AthDown/RoomNameLabel").GetComponent<UILabel>();
        _rankLabel = transform.Find("Scroll View/RankLabel").GetComponent<UILabel>();

        _timeLabel = transform.Find("Scroll View/TimeLabel").GetComponent<UILabel>();
        _timeLabel2 = transform.Find("Scroll View/TimeLabel2").GetComponent<UILabel>();

        _gameConditionLabel = transform.Find("Scroll View/ConditionLabel").GetComponent<UILabel>();
        _gameConditionLabel2 = transform.Find("Scroll View/Condition2").GetComponent<UILabel>();

        _gameConditionSprite = transform.Find("Scroll View/ConditionLabel/Sprite").GetComponent<UISprite>();
        _helpBtn = transform.Find("Scroll View/HelpButton").gameObject;
        _rankBtn = transform.Find("Scroll View/RankButton").gameObject;

        UIEventListener.Get(_helpBtn).onClick = (GameObject go) =>
        {
            onHelpButtonClick();
        };
        UIEventListener.Get(_rankBtn).onClick = (GameObject go) => 
        {
            _showRankWindow();
        };
    }
    /// <summary>
    /// Subscribes in Start, which runs after every Awake, so the JoyManager, PvpManager and
    /// SceneManager instances must exist by then.
    /// </summary>
    void Start()
    {
        JoyManager.instance.OnJoyInfo += onJoyInfo;
        PvpManager.instance.OnPvpInfo += onPvpInfo;

        SceneManager.instance.OnStartGame += onGameStart;
        SceneManager.instance.OnLeaveGame += onLeaveGame;

        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, onDisconnect);
    }

    /// <summary>
    /// The countdown works from elapsed wall-clock time, not from summed frame deltas, so a slow
    /// frame does not make the display drift.
    /// </summary>
    void Update()
    {
        if (!_isStop)
        {
            // Elapsed seconds since _startCount; for example, 25,000,000 ticks become 2.5.
            _time = getTimeByTicket(System.DateTime.Now.Ticks - _gameStartTime);
            if (_time < LeftTime)
            {
                // Adding 0.99 before truncating rounds up in most cases: with 60 s at the start
                // and 12.3 s elapsed, 47.7 + 0.99 = 48.69 shows as 48, while an exact 47.0 stays
                // 47.
                setLeftTime((int)(_leftTime - _time + 0.99f));
            }
            else
            {
                // Stopping first means the refresh request fires once per countdown; another
                // countdown starts only when onJoyInfo calls _startCount again.
                _isStop = true;
                //结束时请求相关信息
                JoyWindow.instance.reRequestInfo();
            }
        }
    }

    private void onDisconnect(int id, object parm)
    {
        _rankWindow.SetActive(false);
    }

    private void onJoyGameTimeLeft(float time)
    {
    }

    /// <summary>
    /// showPanel(false) only halts the countdown, so the rank window is hidden separately.
    /// </summary>
    private void onGameStart(int type)
    {
        showPanel(false);
        _rankWindow.SetActive(false);
    }
    
    private void onLeaveGame()
    {
        showPanel(false);
        _rankWindow.SetActive(false);
    }

    /// <summary>
    /// 显示界面
    /// </summary>
    /// <param name="bShow"></param>
    public void showPanel(bool bShow)
    {
        // Hiding halts the countdown without deactivating any GameObject; showing only resets the
        // scroll view position.
        if (!bShow)
        {
            _isStop = true;
        }
        else
        {
            repositionScrollView();
        }
    }

    public void repositionScrollView()
    {
        _scrollView.ResetPosition();
    }

    private long _gameStartTime = 0;
    private int _leftTime = 0;
    private float _time = 0;
    int _timeType = 0;

    /// <summary>
    /// 本轮倒计时
    /// </summary>
    /// <param name="time">time 为秒</param>
    private void _startCount(uint time)
    {
        // The start time is stored in ticks of 100 ns each; Update measures elapsed time from it
        // and compares that with _leftTime in seconds.
        _gameStartTime = System.DateTime.Now.Ticks;
        _isStop = false;
        _leftTime = (int)time;
    }

    private int _playerRank;

    List<GameObject> _joyRewardUiList;
    List<GameObject> _pvpRewardUiList;

    /// <summary>
    /// 迎财神信息
    /// </summary>
    /// <param name="info"></param>
    private void onJoyInfo(FishStructs.TalentLookRespone info)
    {
        // Written directly rather than through InfoWinType, so that setRewardShow below picks the
        // Joy cell prefab and the two-column layout.
        _windowType = InfoType.Joy;

        _timeLabel.gameObject.SetActive(true);

        _gameConditionLabel2.gameObject.SetActive(true);
        _rankLabel.gameObject.SetActive(false);
        _timeLabel2.gameObject.SetActive(true);

        _rankBtn.SetActive(false);

        // The Joy room's note field is used as the id of a second room, whose name goes into the
        // hint text; if either lookup returns null, the roomName reads throw.
        RoomData data = DataManager.instance.getRoom((int)info.roomId);
        RoomData data2 = DataManager.instance.getRoom(data.note);

        _roomId = info.roomId;
        if (_roomNameLabel == null)
        {
            _roomNameLabel = transform.Find("Scroll View/AthDown/RoomNameLabel").GetComponent<UILabel>();
        }
        _roomNameLabel.text = data.roomName;

        //消耗的条件
        _gameConditionLabel.text = info.costNum.ToString();
        _setCostTypeSprite(info.costType);

        //提示条件
        _gameConditionLabel2.text = LanguageMgr.getValue(130449) + data2.roomName;

        sbTime.Length = 0;

        // flag picks the countdown caption that setLeftTime writes; see the cases 0 to 3 there.
        _timeType = (int)info.flag;
        // The countdown restarts with info.time on every Joy response, including the one requested
        // when the previous countdown ran out.
        _startCount(info.time);
        setRewardShow(info.roomId);
    }

    public uint rank;
    public uint score;
    /// <summary>
    /// 请求PVP信息信息
    /// </summary>
    /// <param name="info"></param>
    private void onPvpInfo(FishStructs.UserCompetInfoRespone info)
    {
        // RoomId is not taken from the response; it must already be set through the property, or
        // the room lookup uses a stale or zero id.
        _windowType = InfoType.PVP;
        costNum = info.costNum;
        costType = info.costType;
        RoomData roomData = DataManager.instance.getRoom((int)RoomId);
        // The rank is passed on as an int; setInfo shows the unranked text for a value of 0.
        setInfo(roomData.roomName, info.costType, info.costNum.ToString(), (int)info.rank, RoomId);
        // Kept in public fields as well as being passed to PvpGameInfoPanel, so the latest rank
        // and best score stay readable here.
        rank = info.rank;
        score = info.maxScore;
        PvpGameInfoPanel.instance.setHigestScore(rank, score);
    }

    public uint costNum = 0;
    public int costType = 0;

    /// <summary>
    /// Shared label setup: it hides both countdown labels, shows the rank label, and then branches
    /// on _windowType, which callers must set before calling.
    /// </summary>
    public void setInfo(string roomName, int costType, string condition, int rank, uint roomId)
    {
        _playerRank = rank;

        if (_roomNameLabel == null)
        {
            _roomNameLabel = transform.Find("Scroll View/RoomNameLabel").GetComponent<UILabel>();
        }
        if (_gameConditionLabel == null)
        {
            _gameConditionLabel = transform.Find("Scroll View/ConditionLabel").GetComponent<UILabel>();
        }
        if (_rankLabel == null)
        {
            _rankLabel = transform.Find("Scroll View/RankLabel").GetComponent<UILabel>();
        }

        _roomNameLabel.text = roomName;
        _timeLabel.gameObject.SetActive(false);
        _timeLabel2.gameObject.SetActive(false);

        _rankLabel.gameObject.SetActive(true);
        _gameConditionLabel2.gameObject.SetActive(false);

        if (_windowType == InfoType.PVP)
        {
            _rankBtn.SetActive(true);

            //消费条件
            _gameConditionLabel.text = condition;
            _setCostTypeSprite(costType);

            // A rank of 0 or below shows the unranked text; otherwise the number is wrapped in
            // NGUI colour markup, where [ffff00] starts yellow and [-] ends it.
            if (rank > 0)
            {
                _rankLabel.text = LanguageMgr.getValue(130450) + "[ffff00]" + rank + "[-]"; 
            }
            else
            {
                _rankLabel.text = LanguageMgr.getValue(130451);
            }
        }
        else if(_windowType == InfoType.Joy)
        {
            _rankBtn.SetActive(false);
            sbTime.Length = 0;
            // Uses LeftTime as set by the last _startCount, not the live remaining time that
            // Update shows.
            sbTime.AppendFormat(LanguageMgr.getValue(130448), QwCountdown.TimeCountdown(LeftTime));
            _timeLabel.text = sbTime.ToString();
        }
        setRewardShow(roomId);
    }

    /// <summary>
    /// 消耗的条件sprite
    /// </summary>
    /// <param name="costType"></param>
    private void _setCostTypeSprite(int costType)
    {
        //1钻石，2金币，3奖券
        if (costType == 2)
        {
            // Cost types other than 1, 2 or 3 match no branch and leave the previous sprite in
            // place.
            _gameConditionSprite.spriteName = "Icon_Gold";
        }
        else if (costType == 3)
        {
            _gameConditionSprite.spriteName = "Icon_Lottery";
        }
        else if (costType == 1)
        {
            _gameConditionSprite.spriteName = "Icon_Diamonds";
        }
    }

    /// <summary>
    /// 显示界面中的剩余时间
    /// </summary>
    /// <param name="leftTime"></param>
    public void setLeftTime(int leftTime)
    {
        // Called every frame while counting. The caption in _timeLabel2 follows _timeType from the
        // last Joy response, and values outside 0 to 3 leave the old caption. Type 2 also checks
        // JoyWindow's bSignCurRoom to pick between two texts.
        _timeLabel.text = QwCountdown.TimeCountdown(leftTime);
        if (_timeType == 0)
        {
            _timeLabel2.text = LanguageMgr.getValue(130452);
        }
        else if (_timeType == 1)
        {
            _timeLabel2.text = LanguageMgr.getValue(130453);
        }
        else if (_timeType == 2)
        {
            if (JoyWindow.instance.bSignCurRoom)
            {
                _timeLabel2.text = LanguageMgr.getValue(150002);
            }
            else
            {
                _timeLabel2.text = LanguageMgr.getValue(130454);
            }
        }
        else if (_timeType == 3)
        {
            _timeLabel2.text = LanguageMgr.getValue(150003);
        }
    }

    private void setJoyRewardShow(uint roomId)
    {
        List<RewardData> list = DataManager.instance.getRewardByRoomID((int)roomId);
        if (list == null)
        {
            Debug.LogError("No reward data, room id: " + roomId);
            return;
        }

        foreach (Transform child in grid.transform)
        {
            //表头
            if (child.gameObject.name != "Label2")
                GameObject.Destroy(child.gameObject);
        }

        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            GameObject cellObj = NGUITools.AddChild(grid, joyRewardCell);
            cellObj.name = "cell" + i;
            cellObj.transform.localPosition = new Vector3(i % 2 * posX, i / 2 * cellHeigh, 0);
            _setRankCellInfo(cellObj, list[i]);
        }        
    }

    public void setRewardShow(uint roomId)
    {
        // A missing reward list logs and returns before the grid is cleared, so the cells from the
        // previous room remain.
        List<RewardData> list = DataManager.instance.getRewardByRoomID((int)roomId);
        if (list == null)
        {
            Debug.LogError("No reward data, room id: " + roomId);
            return;
        }

        if (grid == null)
        {
            grid = transform.Find("Scroll View/RewardGrid").gameObject;
        }
        // Removes old cells but keeps the header child named Label2; Destroy takes effect at the
        // end of the frame, so old and new cells coexist until then.
        foreach (Transform child in grid.transform)
        {
            //表头
            if (child.gameObject.name != "Label2")
                GameObject.Destroy(child.gameObject);
        }

        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (_windowType == InfoType.Joy)
            {
                GameObject cellObj = NGUITools.AddChild(grid, joyRewardCell);
                cellObj.name = "cell" + i;
                // Places cells in two columns by index: cell 3 goes to (385, -45) and cell 4 to
                // (0, -90).
                cellObj.transform.localPosition = new Vector3(i % 2 * posX, i / 2 * cellHeigh, 0);
                _setRankCellInfo(cellObj, list[i]);
            }
            else
            {
                // PVP cells get no manual position; the UIGrid lays them out once repositionNow is
                // set after the loop.
                GameObject cellObj = NGUITools.AddChild(grid, pvpRewardCell);
                cellObj.name = "cell" + i;
                _setRankCellInfo(cellObj, list[i]);
            }
        }
        if (_windowType == InfoType.PVP)
            grid.transform.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Fills up to three reward slots in order: item, then tickets, gold and diamonds. itemNum
    /// counts the next free slot starting at 1, so with no item the tickets go into Reward1.
    /// </summary>
    private void _setRankCellInfo(GameObject go, RewardData data)
    {
        string itemName = string.Empty;
        string ticket = string.Empty;
        string gold = string.Empty;
        ItemData item;
        int itemId = 0;

        UILabel label = go.transform.Find("RankLabel").GetComponent<UILabel>();
        GameObject reward1 = go.transform.Find("Reward1").gameObject;
        GameObject reward2 = go.transform.Find("Reward2").gameObject;
        GameObject reward3 = go.transform.Find("Reward3").gameObject;
        int itemNum = 1;

        {
            RewardData data1 = data;
            // items[0] is "0" when there is no item; otherwise the text before the first ':' must
            // be a numeric item id, because int.Parse throws on anything else.
            if (data1.items[0] != "0")
            {
                string[] subItem = data1.items[0].Split(':');
                itemId = int.Parse(subItem[0]);
                item = DataManager.instance.getItem((uint)itemId);
                if (item == null)
                {
                    Debug.LogError("No item data, item id: " + itemId);
                }
                else
                {
                    itemName = item.name;
                }
                // The item takes Reward1 even when its data is missing; then its name is empty.
                reward1.SetActive(true);
                reward1.transform.Find("Label").GetComponent<UILabel>().text = itemName;
                itemNum++;
            }

            // Each following reward takes the slot numbered by itemNum. Once itemNum passes 3,
            // further rewards are still counted but not shown, so with an item, tickets and gold
            // present, the diamonds get slot 4 and stay hidden.
            if (data1.ticket > 0)
            {
                ticket = data1.ticket.ToString();
                if (itemNum == 1)
                {
                    reward1.SetActive(true);
                    reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Lottery";
                    reward1.transform.Find("Label").GetComponent<UILabel>().text = ticket;
                }
                else if (itemNum == 2)
                {
                    reward2.SetActive(true);
                    reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Lottery";
                    reward2.transform.Find("Label").GetComponent<UILabel>().text = ticket;
                }
                else if (itemNum == 3)
                {
                    reward3.SetActive(true);
                    reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Lottery";
                    reward3.transform.Find("Label").GetComponent<UILabel>().text = ticket;
                }
                itemNum++;
            }
            
            if (data1.gold > 0)
            {
                // Gold and diamond amounts go through HallWindow.setNumberFormat, while tickets
                // use plain ToString.
                gold = HallWindow.setNumberFormat(data1.gold);
                if (itemNum == 1)
                {
                    reward1.SetActive(true);
                    reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Gold";
                    reward1.transform.Find("Label").GetComponent<UILabel>().text = gold;
                }
                else if (itemNum == 2)
                {
                    reward2.SetActive(true);
                    reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Gold";
                    reward2.transform.Find("Label").GetComponent<UILabel>().text = gold;
                }
                else if (itemNum == 3)
                {
                    reward3.SetActive(true);
                    reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Gold";
                    reward3.transform.Find("Label").GetComponent<UILabel>().text = gold;
                }
                itemNum++;
            }

            if (data1.diamond > 0)
            {
                string diamond = HallWindow.setNumberFormat(data1.diamond);
                if (itemNum == 1)
                {
                    reward1.SetActive(true);
                    reward1.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Diamond";
                    reward1.transform.Find("Label").GetComponent<UILabel>().text = diamond;
                }
                else if (itemNum == 2)
                {
                    reward2.SetActive(true);
                    reward2.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Diamond";
                    reward2.transform.Find("Label").GetComponent<UILabel>().text = diamond;
                }
                else if (itemNum == 3)
                {
                    reward3.SetActive(true);
                    reward3.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Icon_Diamond";
                    reward3.transform.Find("Label").GetComponent<UILabel>().text = diamond;
                }
                itemNum++;
            }
            // rank holds a from-to pair. Equal bounds show one place, so {3,3} gives prefix + "3"
            // + suffix. An upper bound of -1 shows text 130098 alone. Otherwise, {4,10} gives
            // prefix + "4-10" + suffix.
            if (data1.rank[0] == data1.rank[1])
            {
                label.text = string.Format(LanguageMgr.getValue(130097) + "{0}" + LanguageMgr.getValue(130099), data1.rank[0]);
            }
            else if (data1.rank[1] == -1)
            {
                label.text = string.Format(LanguageMgr.getValue(130098));
            }
            else
            {
                label.text = string.Format(LanguageMgr.getValue(130097) + "{0}-{1}" + LanguageMgr.getValue(130099), data1.rank[0], data1.rank[1]);
            }
        }
    }

    private void _showRankWindow()
    {
        // The window is shown before the rank request for _roomId is sent; nothing in this method
        // fills its contents.
        _rankWindow.SetActive(true);
        PvpManager.instance.requestPvpRank(_roomId);
    }

    private float getTimeByTicket(long time)
    {
        // A tick is 100 ns, so multiplying by 1e-7 gives seconds; for example, 600,000,000 ticks
        // give 60.
        return time * 1.0f * 0.0000001f;
    }

    private void onHelpButtonClick()
    {
        // The help page id follows the window type; any other type shows no help.
        if (_windowType == InfoType.Joy)
        {
            FishJoy.instance.showHelpWindow(140508);
        }
        else if (_windowType == InfoType.PVP)
        {
            FishJoy.instance.showHelpWindow(140509);
        }
    }

}
