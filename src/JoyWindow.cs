/*
 * Window listing up to three scored-match rooms (roomFlag 6) as toggles and handling sign-up and
 * entry for them through JoyManager. Opening it builds the room list once, selects the tab of the
 * room already signed up for, and requests that room's info. The reply comes back through
 * OnJoyInfo into onJoyInfo, which fills the selected toggle and chooses between the sign-up and
 * enter buttons. Signing up goes through a cost prompt to requestJoySignup, and a result of 1
 * arriving through OnJoySignUp raises the shown count. _toggleIndex and currentToggle record the
 * last requested tab, and the next reply is applied to that tab.
 */
using System.Collections.Generic;
using FishStructs;
using UnityEngine;

public class JoyWindow : MonoBehaviour
{
    /// <summary>
    /// Only rooms whose roomFlag equals this value are listed.
    /// </summary>
    const int JOY_ROOM_FLAG = 6;

    public static JoyWindow instance;

    GameObject closeBtn;
    GameObject signUpBtn;
    GameObject enterGameBtn;

    /// <summary>
    /// Built on first showing. Index i in this list matches toggle i.
    /// </summary>
    List<RoomData> _joyRoomList;

    UIToggle toggle0;
    UIToggle toggle1;
    UIToggle toggle2;

    UIToggle currentToggle;
    int _toggleIndex;

    List<UIToggle> toggleList = new List<UIToggle>();

    TalentLookRespone _info;
    /// <summary>
    /// Counts from the last info reply, kept so that a successful sign-up can show one more without
    /// a new request.
    /// </summary>
    int _maxNum;
    int _curNum;

    [HideInInspector]
    public bool bSignCurRoom;  //是否报名当前窗口的比赛

    void Awake()
    {
        instance = this;

        closeBtn = transform.Find("CloseButton").gameObject;
        signUpBtn = transform.Find("SignUpButton").gameObject;
        enterGameBtn = transform.Find("EnterGameButton").gameObject;

        toggle0 = transform.Find("Toggle/toggle0").GetComponent<UIToggle>();
        toggle1 = transform.Find("Toggle/toggle1").GetComponent<UIToggle>();
        toggle2 = transform.Find("Toggle/toggle2").GetComponent<UIToggle>();

        toggleList.Add(toggle0);
        toggleList.Add(toggle1);
        toggleList.Add(toggle2);

        UIEventListener.Get(closeBtn).onClick = delegate(GameObject go) { showWindow(false); };
        UIEventListener.Get(signUpBtn).onClick = delegate(GameObject go) { _showSignUpNotify(); };
        UIEventListener.Get(toggle0.gameObject).onClick = delegate(GameObject go) { _onToggleClick(0); };
        UIEventListener.Get(toggle1.gameObject).onClick = delegate(GameObject go) { _onToggleClick(1); };
        UIEventListener.Get(toggle2.gameObject).onClick = delegate(GameObject go) { _onToggleClick(2); };
        UIEventListener.Get(enterGameBtn).onClick = delegate(GameObject go) { _onEnterGameClick(); };
       
    }

    // Use this for initialization
    void Start()
    {
        JoyManager.instance.OnJoyInfo += new JoyManager.JoyInfoDelegate(onJoyInfo);    
        JoyManager.instance.OnJoySignUp += new JoyManager.JoySignUpDelegate(onSignupResult);
    }

    public void showWindow(bool bShow)
    {
        gameObject.SetActive(bShow);

        // The shared game info panel is shown or hidden together with this window.
        GameInfoWin.instance.showPanel(bShow);

        if (bShow) {
            if (_joyRoomList == null) {
                _initJoyRoomList();
            }

            // Uses the signed-up room's tab, or tab 0 when the player is not signed up or that
            // room is not listed.
            int index = toggleIndexByRoom();            
            _requestInfo(index);
        } else {
            // On hiding, the room entry view is restored.
            FishJoy.instance.showRoomEnter();
        }
    }

    int toggleIndexByRoom() {
        for (int i = 0; i < _joyRoomList.Count; i++) {
            if (_joyRoomList[i].roomID == JoyManager.instance.signRoom) {
                return i;
            }
        }

        return 0;
    }

    void _initJoyRoomList()
    {
        _joyRoomList = new List<RoomData>();
        List<RoomData> list = Singleton<DataManager>.instance.getRoomList();
        int length = list.Count;
        int index = 0;
        for (int i = 0; i < length; i++)
        {
            if (list[i].roomFlag == JOY_ROOM_FLAG)
            {
                _joyRoomList.Add(list[i]);
                // Rooms past the third are still listed but get no toggle label.
                if (index < toggleList.Count)
                {
                    _initToggleLabel(toggleList[index].transform, list[i]);
                }
                index++;
            }
        }
    }

    void _initToggleLabel(Transform go, RoomData room)
    {
        go.Find("Checkmark/RoomNameLabel").GetComponent<UILabel>().text = room.roomName;
        go.Find("Backmark/RoomNameLabel").GetComponent<UILabel>().text = room.roomName;
    }

    void _onToggleClick(int toggle)
    {
        _requestInfo(toggle);
        GameInfoWin.instance.repositionScrollView();
    }

    void _closeWin()
    {
        showWindow(false);
    }

    public void reRequestInfo()
    {
        _requestInfo(_toggleIndex);
    }

    void _requestInfo(int toggleIndex)
    {
        _toggleIndex = toggleIndex;

        // Puts up a 10-second wait window with _closeWin as its callback. JoyManager's info
        // handler closes it again.
        WaitWindow.instance.showWaitWindow(10.0f, _closeWin);
        // For an index outside 0 to 2, only _toggleIndex and the wait window change, and no
        // request is sent.
        switch (toggleIndex)
        {
            case 0:
                currentToggle = toggle0;
                if (_joyRoomList != null && _joyRoomList.Count > toggleIndex)
                {
                    JoyManager.instance.requestJoyInfo((uint)_joyRoomList[toggleIndex].roomID);
                }
                else
                {
                    Debug.LogError("房间数据错误" + toggleIndex);
                }
                break;
            case 1:
                currentToggle = toggle1;
                if (_joyRoomList != null && _joyRoomList.Count > toggleIndex)
                {
                    JoyManager.instance.requestJoyInfo((uint)_joyRoomList[toggleIndex].roomID);
                }
                else
                {
                    Debug.LogError("房间数据错误" + toggleIndex);
                }
                break;
            case 2:
                currentToggle = toggle2;
                if (_joyRoomList != null && _joyRoomList.Count > toggleIndex)
                {
                    JoyManager.instance.requestJoyInfo((uint)_joyRoomList[toggleIndex].roomID);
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

    /// <summary>
    /// currentToggle comes from the last _requestInfo call. Forcing it on selects that tab even
    /// when the window was opened by code.
    /// </summary>
    void onJoyInfo(TalentLookRespone info)
    {
        _info = info;
        currentToggle.value = true;
        // Only the toggle for the room matching info.roomId is updated. A reply for an unlisted
        // room changes nothing except _info.
        for (int i = 0; i < _joyRoomList.Count; i++)
        {
            if (info.roomId == _joyRoomList[i].roomID)
            {
                _setToggleInfo(currentToggle.transform, _joyRoomList[i].roomName, (int)info.curNum, (int)info.maxNum);
                bSignCurRoom = JoyManager.instance.HasSignUp(info.roomId);

                if (bSignCurRoom)
                {
                    signUpBtn.SetActive(false);
                    enterGameBtn.SetActive(true);

                    // Flag 3 enables the enter button. Any other flag greys it out through
                    // showTimeLabel(true).
                    if (info.flag == 3)
                    {
                        showTimeLabel(false);
                    }
                    else
                    {
                        showTimeLabel(true);
                    }

                }
                else
                {
                    signUpBtn.SetActive(true);
                    enterGameBtn.SetActive(false);
                    showTimeLabel(false);
                }
            }
        }
    }

    void _setToggleInfo(Transform go, string roomName ,int signUpNum, int maxNum)
    {
        _maxNum = maxNum;
        _curNum = signUpNum;

        go.Find("Checkmark/PlayerNumLabel").GetComponent<UILabel>().text = signUpNum + "/" + maxNum;
    }

    void _showSignUpNotify()
    {
        string notify = string.Format(LanguageMgr.getValue(LanguageKey.JOY_COST_HINT), _info.costNum);
        NotifyWindow.instance.showMessage(notify, NotifyType.yesNo, _signUpConfirm);
    }

    void _signUpConfirm()
    {
        JoyManager.instance.requestJoySignup(_info.roomId);
    }

    void onSignupResult(int result)
    {
        if (result == 1)
        {
            // Shows the stored count plus one, so 5/20 becomes 6/20. _curNum itself is not
            // changed.
            currentToggle.transform.Find("Checkmark/PlayerNumLabel").GetComponent<UILabel>().text = (_curNum + 1) + "/" + _maxNum;

            signUpBtn.SetActive(false);
            enterGameBtn.SetActive(true);

            showTimeLabel(true);
        }
    }

    void _onEnterGameClick()
    {
        // When already in a scene, the current room is compared with the match's normal room,
        // found through the selected tab's note field.
        if(Singleton<SceneManager>.instance.isInScene())
        {
        
            int roomId = _joyRoomList[_toggleIndex].roomID;
            int normalRoomId = Singleton<DataManager>.instance.getRoom(roomId).note;

            //当只存在比分赛房间号时
            if (Singleton<SceneManager>.instance.roomData.roomID == normalRoomId)
            {
                FishJoy.instance.Show(false);
                _closeWin();
                return;
            }
            else
            {
                // Requests leaving the current game and then sets bToJoy on the scene manager.
                Singleton<SceneManager>.instance.reqLeaveGame();
                Singleton<SceneManager>.instance.bToJoy = true;
            }
        }
        else
        {
            // Outside a scene, this enters the normal room of signRoom, not of the selected tab,
            // and returns quietly if that room is unknown.
            RoomData room = Singleton<DataManager>.instance.getRoom((int)JoyManager.instance.signRoom);
            
            if(room == null)
                return;

            uint normalRoomId = (uint)room.note;
            Singleton<SceneManager>.instance.reqEnterGame(normalRoomId);
        }
    }

    void setButtonStatus(GameObject button, bool enabled)
    {
        // When disabled, the collider is turned off so clicks are ignored, and both the sprite and
        // the label are tinted 30% grey.
        Color grey = new Color(0.3f, 0.3f, 0.3f);
        Color normal = new Color(1.0f, 1.0f, 1.0f);

        if (enabled)
        {
            button.GetComponent<Collider>().enabled = true;
            button.GetComponent<UISprite>().color = normal;
            button.transform.Find("Label").GetComponent<UILabel>().color = normal;
        }
        else
        {
            button.GetComponent<Collider>().enabled = false;
            button.GetComponent<UISprite>().color = grey;
            button.transform.Find("Label").GetComponent<UILabel>().color = grey;
        }
    }

    public void showTimeLabel(bool bShow)
    {
        // The logic is inverted: showing the time label means the enter button is disabled.
        setButtonStatus(enterGameBtn, !bShow);
    }
}
