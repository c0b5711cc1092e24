/*
 * Window listing up to three PVP rooms (roomFlag 1 or 2) as toggles, each shown only when its
 * feature flag is on, and sending the player into the chosen room after a cost prompt. Each time
 * it is enabled, it builds the room list once, hides flagged-off toggles, restacks the visible
 * ones, and then, after a short delay, selects the first visible toggle and requests its info from
 * PvpManager. Match status comes from PvpManager.statusInfo on enable and from OnPvpStatusChange
 * afterwards, and it sets the status label and the red dot. The cost and the target room are read
 * from GameInfoWin.
 */
using System.Collections.Generic;
using FishStructs;
using System.Text;
using UnityEngine;

public class PvPWindow : MonoBehaviour
{
    public static PvPWindow instance;

    GameObject closeBtn;
    GameObject signUpBtn;

    /// <summary>
    /// 免费弹框
    /// </summary>
    GameObject freeNotify;

    /// <summary>
    /// 提示背景
    /// </summary>
    GameObject redDot;

    /// <summary>
    /// 比赛状态
    /// </summary>
    UILabel statusLabel;

    Transform _toggleParent;
    UIToggle toggle0;
    UIToggle toggle1;
    UIToggle toggle2;

    UIToggle currentToggle;

    List<RoomData> _pvpRoomList;

    List<UIToggle> toggleList = new List<UIToggle>();

    /// <summary>
    /// Reused for every status change by setting Length to 0 instead of creating a new builder.
    /// </summary>
    StringBuilder notifyString = new StringBuilder();

    void Awake()
    {
        instance = this;

        closeBtn = transform.Find("CloseButton").gameObject;
        signUpBtn = transform.Find("SignUpButton").gameObject;

        freeNotify = transform.Find("FreeLabel").gameObject;

        redDot = transform.Find("SignUpButton/NewMessagePromt").gameObject;
        statusLabel = transform.Find("GameStatusLabel").GetComponent<UILabel>();

        toggle0 = transform.Find("Toggle/toggle0").GetComponent<UIToggle>();
        toggle1 = transform.Find("Toggle/toggle1").GetComponent<UIToggle>();
        toggle2 = transform.Find("Toggle/toggle2").GetComponent<UIToggle>();
         
        toggleList.Add(toggle0);
        toggleList.Add(toggle1);
        toggleList.Add(toggle2);

        _toggleParent = transform.Find("Toggle");

        UIEventListener.Get(closeBtn).onClick = delegate(GameObject go) { showWindow(false); };
        UIEventListener.Get(signUpBtn).onClick = delegate(GameObject go) { _showChallengeNotify(); };
        UIEventListener.Get(toggle0.gameObject).onClick = delegate(GameObject go) { _onToggleClick(0); };
        UIEventListener.Get(toggle1.gameObject).onClick = delegate(GameObject go) { _onToggleClick(1); };
        UIEventListener.Get(toggle2.gameObject).onClick = delegate(GameObject go) { _onToggleClick(2); };
        
    }

    void OnEnable()
    {
        if (_pvpRoomList == null)
        {
            _initPvpRoomList();
        }

        setToggleEnable();
        setTogglePosition();
        // resetToggle reads activeInHierarchy, which setToggleEnable has just set, so it has to
        // run after that call.
        Invoke("resetToggle",0.01f);
        
        // Applies the current status at once, so the label is correct without waiting for a change
        // event.
        onPvpStatusChange(Singleton<PvpManager>.instance.statusInfo);
        
    }

    // Use this for initialization
    void Start()
    {
        Singleton<SceneManager>.instance.OnStartGame += new SceneManager.StartGameDelegate(onStartGame);
        Singleton<PvpManager>.instance.OnPvpStatusChange += new PvpManager.PvpStatusDelegate(onPvpStatusChange);
    }

    void onStartGame(int type)
    {
        // A game start closes this window and the FishJoy view.
        showWindow(false);
        FishJoy.instance.Show(false);
    }

    void onPvpStatusChange(protoRoomStatusNewRespone info)
    {
        if (info == null)
        {
            Debug.LogError("protoRoomStatusNewRespone, null data");
            return;
        }

        notifyString.Length = 0;
        // Idle status builds the label from the middle text, nextTime and the playing-time text.
        // Sign-up status lights the red dot. Any other status leaves the label and dot as they
        // were.
        if (info.status == (int)TALENT_STATUS.ST_IDLE)
        {
            redDot.SetActive(false); 
            notifyString.Append(LanguageMgr.getValue(LanguageKey.JOY_MATCH_MIDDLE));
            notifyString.Append(info.nextTime);
            notifyString.Append(LanguageMgr.getValue(LanguageKey.JOY_PLAYING_TIME));
            statusLabel.text = notifyString.ToString() ;
        }
        else if (info.status == (int)TALENT_STATUS.ST_SIGNUP)
        {
            redDot.SetActive(true);
            statusLabel.text = LanguageMgr.getValue(LanguageKey.JOY_MATCH_SIGN);
        }
    }

    void setToggleEnable()
    {
        // Each toggle is shown only when its own flag switch returns true.
        toggle0.gameObject.SetActive(Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.ATHLETICS_GAME_GOLD));
        toggle1.gameObject.SetActive(Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.ATHLETICS_GAME_LITTLE_TICKET));
        toggle2.gameObject.SetActive(Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.ATHLETICS_GAME_LARGE_TICKET));
    }

    void OnDisable()
    {
        // All toggles are cleared on disable, so the one resetToggle picks on the next opening is
        // the only one selected.
        toggle0.value = false;
        toggle1.value = false;
        toggle2.value = false;
    }

    void _initToggleLabel(Transform go, RoomData room)
    {
        go.Find("Checkmark/RoomNameLabel").GetComponent<UILabel>().text = room.roomName;
        go.Find("Backmark/RoomNameLabel").GetComponent<UILabel>().text = room.roomName;
    }

    void resetToggle()
    {
        //需要在开始获取一次数据
        int toggleIndex = 0;
        // The child order under Toggle is taken to match toggleList, and hidden children still
        // count toward the index. With toggle0 hidden and toggle1 visible, tab 1 is requested. If
        // no child is visible, nothing is requested.
        foreach (Transform child in _toggleParent)
        {
            if (child.gameObject.activeInHierarchy)
            {
                _requestInfo(toggleIndex);
                toggleList[toggleIndex].value = true;
                break;
            }
            else
            {
                toggleIndex += 1;
            }
        }
    }

    void _initPvpRoomList()
    {
        _pvpRoomList = new List<RoomData>();
        List<RoomData> list = Singleton<DataManager>.instance.getRoomList();
        int length = list.Count;
        int index = 0;
        for (int i = 0; i < length; i++)
        {
            if (list[i].roomFlag == 1 || list[i].roomFlag == 2)// use_fight大厅 为 2
            {
                _pvpRoomList.Add(list[i]);

                // Rooms past the third are listed but get no toggle label.
                if (index < toggleList.Count)
                {
                    _initToggleLabel(toggleList[index].transform, list[i]);
                }
                index++;
            }
        }
    }

    /// <summary>
    /// 选中房间信息
    /// </summary>
    /// <param name="roomId">roomId</param>
    /// <returns>返回选中房间信息</returns>
    public RoomListData Room(uint roomId)
    {
        //获取房间 主要是给大厅使用
        for (int i = 0; i < _pvpRoomList.Count; i++)
        {
            // Matches on the PVP room id but returns the RoomManager room stored under that room's
            // note id. It returns null when there is no match.
            if (_pvpRoomList[i].roomID == roomId)
            {
                return Singleton<RoomManager>.instance.getRoom((uint)_pvpRoomList[i].note);
            }
        }

        return null;
    }

    public void showWindow(bool bShow)
    {
        // ShowAnimation handles visibility. On hiding, the hall is set to Hall outside a game and
        // to None inside one.
        gameObject.GetComponent<ShowAnimation>().Show(bShow);

        if (!bShow) {
            if (!Singleton<SceneManager>.instance.IsInGame) {
                HallController.Instance.NowWin = HallSunWin.Hall;
            }else{
                HallController.Instance.NowWin = HallSunWin.None;
            }
        }
    }

    void _requestInfo(int toggleIndex)
    {
        // Puts up a 10-second wait window with _closeWin as its callback, before the request is
        // sent.
        WaitWindow.instance.showWaitWindow(10.0f, _closeWin);
        switch (toggleIndex)
        {
            case 0:
                // The free label is shown only for the first tab.
                freeNotify.SetActive(true);
                currentToggle = toggle0;
                if (_pvpRoomList != null && _pvpRoomList.Count > toggleIndex)
                {
                    Singleton<PvpManager>.instance.requestPvpInfo((uint)_pvpRoomList[toggleIndex].roomID);
                }
                else
                {
                    Debug.LogError("房间数据错误" + toggleIndex);
                }
                break;
            case 1:
                freeNotify.SetActive(false);
                currentToggle = toggle1;
                if (_pvpRoomList != null && _pvpRoomList.Count > toggleIndex)
                {
                    Singleton<PvpManager>.instance.requestPvpInfo((uint)_pvpRoomList[toggleIndex].roomID);
                }
                else
                {
                    Debug.LogError("房间数据错误" + toggleIndex);
                }
                break;
            case 2:
                freeNotify.SetActive(false);
                currentToggle = toggle2;
                if (_pvpRoomList != null && _pvpRoomList.Count > toggleIndex)
                {
                    Singleton<PvpManager>.instance.requestPvpInfo((uint)_pvpRoomList[toggleIndex].roomID);
                }
                else
                {
                    Debug.LogError("房间数据错误" + toggleIndex);
                }
                break;
            default:
                break;
        }
    }

    void _closeWin()
    {
        showWindow(false);
    }

    void _onToggleClick(int toggle)
    {
        _requestInfo(toggle);
        GameInfoWin.instance.repositionScrollView();
    }

    void _showChallengeNotify()
    { 
        string notify = string.Empty;
        int type = GameInfoWin.instance.costType;
        // Cost types 1, 2 and 3 each pick a message format. Any other type shows the prompt with
        // an empty message.
        if (type == 1)
        {
            notify = string.Format(LanguageMgr.getValue(LanguageKey.PVP_SIGNUP_GOLD_NOTIFY), GameInfoWin.instance.costNum);
        }
        else if (type == 2)
        {
            notify = string.Format(LanguageMgr.getValue(LanguageKey.JOY_COST_HINT), GameInfoWin.instance.costNum);
        }
        else if(type == 3)
        {
            notify = string.Format(LanguageMgr.getValue(LanguageKey.JOY_LITTLE_TICKET_NOTIFY), GameInfoWin.instance.costNum);
        }
        NotifyWindow.instance.showMessage(notify, NotifyType.yesNo, _challengeConfirm);
    }

    void _challengeConfirm()
    {
        //检查比分赛状态，如果未开启，不允许进入比分赛
        if (Singleton<PvpManager>.instance.pvpGameStatus == (uint)TALENT_STATUS.ST_IDLE)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(LanguageKey.PVP_STATUS_WARNNING), NotifyType.confirm);
            return;
        }

        // When in a game, it asks to leave first and then requests entry to the room chosen in
        // GameInfoWin.
        if(Singleton<SceneManager>.instance.IsInGame)
        {
            Singleton<SceneManager>.instance.reqLeaveGame();
        }
        Singleton<SceneManager>.instance.reqEnterGame(GameInfoWin.instance.RoomId);
        DebugProcess.addLog("Request Enter room: " + GameInfoWin.instance.RoomId);
    }

    private void setTogglePosition()
    {
        float yPos = 0.0f;
        float yPosOffset = 125.0f;
        if(_toggleParent == null)
        {
            return;
        }
        int toggleIndex = 0;
        foreach(Transform toggle in _toggleParent)
        {
            if(toggle.gameObject.activeInHierarchy)
            {
                // Stacks the visible toggles 125 units apart downward from y 0. With toggle0
                // hidden, toggle1 sits at 0 and toggle2 at -125, while hidden toggles keep their
                // positions.
                toggle.localPosition = new Vector3(toggle.localPosition.x, yPos - yPosOffset * toggleIndex, 0.0f);
                toggleIndex += 1; 
            }
        }
    }
}
