using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Entry panel for the event (Joy) and player-versus-player rooms.
/// </summary>
public class FishJoy : MonoBehaviour
{
    public static FishJoy instance;

    GameObject availableNotify;
    public RoomEnter roomEnter;
    GameObject joyEnter;
    GameObject pkEnter;
    GameObject joinJoyBtn;
    GameObject joinPkBtn;
    JoyWindow joyWindow;
    public PvPWindow pvpWindow;
    PvpHelpWindow helpWindow;

    ActivityGameType _selectRoom;

    void Awake()
    {
        instance = this;
        availableNotify = transform.Find("GameAvailableNotify").gameObject;
        roomEnter = transform.Find("RoomEnter").GetComponent<RoomEnter>();
        joinJoyBtn = transform.Find("RoomEnter/JoyEnter").gameObject;
        joinPkBtn = transform.Find("RoomEnter/PkEnter").gameObject;
        joyWindow = transform.Find("JoyWindow").GetComponent<JoyWindow>();
        pvpWindow = transform.Find("PVPWindow").GetComponent<PvPWindow>();
        helpWindow = transform.Find("HelpWindow").GetComponent<PvpHelpWindow>();

        UIEventListener.Get(joinJoyBtn).onClick = (go) =>
        {
            onRoomClick(ActivityGameType.Joy);
        };

        UIEventListener.Get(joinPkBtn).onClick = (go) =>
        {
            onRoomClick(ActivityGameType.Pvp);
        };

        // Buttons are shown or hidden from server switch flags once at wake; call refreshUI again
        // when flags change.
        refreshUI();
    }

    public void onRoomClick(ActivityGameType type)
    {
        _selectRoom = type;
        // A PvP click is dropped while in a game whose room has roomFlag 1; other cases request
        // room status for the chosen type.
        if (type == ActivityGameType.Pvp)
        {
            if (Singleton<SceneManager>.instance.IsInGame)
            {
                if (Singleton<SceneManager>.instance.roomData.roomFlag == 1)
                {           
                     return;                  
                }
            }
        }
        Singleton<RoomManager>.instance.requesRoomStatus((int)type);
    }

    public void refreshUI()
    {
		joinJoyBtn.SetActive (Singleton<FlagManager>.instance.SwitchFlag (FlagManager.flagStatus.ATHLETICS_FISH_MAN));
		joinPkBtn.SetActive (Singleton<FlagManager>.instance.SwitchFlag (FlagManager.flagStatus.ATHLETICS_GAME));
    }

    // Use this for initialization
    void Start()
    {
        // Handlers are added to long-lived managers and never removed here.
        Singleton<SceneManager>.instance.OnLeaveGame += new SceneManager.LeaveGameDelegate(onLeaveGame);
        Singleton<SceneManager>.instance.OnStartGame += new SceneManager.StartGameDelegate(onStartGame);
        JoyManager.instance.OnJoyGameStart += new JoyManager.JoyGameStartDelegate(onStartGame);
            EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, new onEventFunc(onDisconnect), 0);
    }

    public void Show(bool bShow)
    {
        pvpWindow.showWindow(bShow);
    }

    public void enterWinShow(bool bShow)
    {
        // Only hides; passing true does nothing.
        if (!bShow)
        {
            roomEnter.show(bShow);
        }
    }

    public void showHelpWindow(int textIndex)
    {
        helpWindow.setTextLabel(textIndex);
    }

    /// <summary>
    /// Only the Joy selection opens a window here.
    /// </summary>
    public void showWin()
    {
        if (_selectRoom == ActivityGameType.Joy)
        {
            showJoyWin();
        }
    }

    public void showJoyWin()
    {       
        // roomEnter is shown then immediately deactivated, so its show(true) side effects run
        // while the entry view ends hidden.
        if (!roomEnter.gameObject.activeInHierarchy)
        {
            roomEnter.show(true);
        }
        joyWindow.showWindow(true);

        roomEnter.gameObject.SetActive(false);
    }

    public void showPvpWin()
    {
        pvpWindow.showWindow(true);
    }

    public void showRoomEnter()
    {
        roomEnter.gameObject.SetActive(true);
    }

    void onLeaveGame()
    {

    }
    void onDisconnect(int id, object parm)
    {

    }

    void onStartGame(int gameType)
    {
       
    }

    /// <summary>
    /// Coroutine: must be started with StartCoroutine; shows the notice for 5 seconds.
    /// </summary>
    public IEnumerator showJoyAvailableNotice()
    {
        availableNotify.SetActive(true);
        yield return new WaitForSeconds(5.0f);
        availableNotify.SetActive(false);
    }
}
