/*
 * Runs the rank-list window. Awake finds the close and ticket buttons by child name and wires the
 * close click. Show animates the window, switches the hall sub-state, and sets whether the ticket
 * button is visible.
 */
using UnityEngine;

/// <summary>
/// 排行榜面板
/// </summary>
public class RankPanel : MonoBehaviour
{
    public static RankPanel instance;

    private GameObject closeButton;
    private GameObject wndTicket;

    public RankPanel()
    {
    }

    /// <summary>
    /// 初始化
    /// </summary>
    void Awake()
    {
        instance = this;
        closeButton = transform.Find("BtnClose").gameObject;
        wndTicket = transform.Find("BtnTicket").gameObject;

        UIEventListener.Get(closeButton).onClick = delegate(GameObject go) { Show(false); };
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public void Show(bool bShow)
    {
        // Hiding resets the sub-state to None and returns the hall to its main window.
        gameObject.GetComponent<ShowAnimation>().Show(bShow);
        if (!bShow)
        {
            MainApp.Instance.SetHallSubState(HallSubState.None);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
        else
        {
            MainApp.Instance.SetHallSubState(HallSubState.Hall_RankList);
            if (wndTicket != null)
            {
                // The ticket button is shown only while the flag manager reports
                // RANK_TICKET_TOGGLE as on. The flag is read again each time the panel is shown.
                wndTicket.SetActive(Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.RANK_TICKET_TOGGLE));
            }
        }
    }
}
