/*
 * Runs the friend-battle window. Awake finds the close and play buttons by child name and wires
 * their clicks. Show animates the window and switches the hall sub-state. The play button asks the
 * room manager for a fast room entry.
 */
using UnityEngine;

/// <summary>
/// 友情PK排行榜面板
/// </summary>
public class ActivityRankPanel : MonoBehaviour
{
    public static ActivityRankPanel instance;

    private GameObject closeButton;
    private GameObject btnEnterGame;

    public ActivityRankPanel()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        instance = this;
        closeButton = transform.Find("BtnClose").gameObject;
        btnEnterGame = transform.Find("BtnPlay").gameObject;

        UIEventListener.Get(closeButton).onClick = delegate(GameObject go) { Show(false); };
        UIEventListener.Get(btnEnterGame).onClick = delegate(GameObject go) { enterGame(); };
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Show(bool bShow)
    {
        // Needs a ShowAnimation component on this same object. Hiding resets the hall sub-state to
        // None and returns the hall to its main window; showing marks the friend-battle sub-state.
        gameObject.GetComponent<ShowAnimation>().Show(bShow);
        if (!bShow)
        {
            MainApp.Instance.SetHallSubState(HallSubState.None);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
        else
        {
            MainApp.Instance.SetHallSubState(HallSubState.Hall_FriendBattle);
        }
    }

    /// <summary>
    /// 挑战
    /// </summary>
    public void enterGame()
    {
        Singleton<RoomManager>.instance._reqFastEnterRoom();
    }
}
