/*
 * Opens and closes the chat panel through ShowAnimation and keeps the hall substate in step.
 * Showing sets ChatMsg; hiding clears the chat message prompt, sets RoomList and switches
 * HallController back to the Hall window.
 */
using UnityEngine;


public class ChatPanel : MonoBehaviour
{  
    private GameObject _btnClose;
    private static ChatPanel _instance;

    public static ChatPanel Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;

        _btnClose = transform.Find("BtnClose").gameObject;
        // The close button goes through Show(false), so closing runs the same cleanup as any other
        // hide.
        UIEventListener.Get(_btnClose).onClick = (go) => _clkClose();
    }

    public void Show(bool visible)
    {
        gameObject.GetComponent<ShowAnimation>().Show(visible);

        if (visible)
        {
            MainApp.Instance.SetHallSubState(HallSubState.ChatMsg);
        }
        else
        {
            MessagePromt.instance.showMsgPromt(MsgPromtType.Chat, false);
            MainApp.Instance.SetHallSubState(HallSubState.RoomList);
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
    }

    void _clkClose()
    {
        Show(false);
    }
}
