/*
 * Single notice window with a confirm button that closes it. Show animates it in or out and keeps
 * the hall sub-state and current window in step.
 */
using UnityEngine;
public class VipNoticeWindow : MonoBehaviour
{
	
    private static VipNoticeWindow instance;
    public static VipNoticeWindow Instance
    {
        get { return instance; }
    }

    private GameObject gobjWindow;
    private GameObject btnKnow;
	public UILabel desLabel;

    private void Awake()
    {
        instance = this;

        gobjWindow = transform.FindChild("Window").gameObject;
        btnKnow = gobjWindow.transform.FindChild("BtnConfirm").gameObject;

        UIEventListener.Get(btnKnow).onClick = (go) =>
        {
            Show(false);
        };
    }

    /// <summary>
    /// 显示或者隐藏窗口
    /// </summary>
    /// <param name="visible"></param>
    public void Show(bool visible)
    {
        gobjWindow.GetComponent<ShowAnimation>().Show(visible);
        // The description is refreshed on hide as well as on show. Showing sets hall sub-state 25;
        // hiding resets it to 0 and moves the hall to the Activity window.
        setDes();
        if (visible)
        {
            MainApp.Instance.SetHallSubState(25);
        }
        else
        {
            MainApp.Instance.SetHallSubState(0);
            HallController.Instance.ChangeWindow(HallSunWin.Activity);
        }
    }

	public void setDes()
	{
		desLabel.text = string.Format(LanguageMgr.getValue(140879),VipManage.instance.ticketNum);
	}
}
