/*
 * Shows the mailbox. Whenever MailManager raises OnMailListChanged, updateMailUI rebuilds one
 * MailUI cell for each entry in MailManager's list. The panel switches between the list view and a
 * detail view filled by MailInfoWin. Closing the panel clears the hall substate and sends the hall
 * back to its main window. deleteMail removes a single cell locally and then asks MailManager for
 * a fresh list.
 */
using UnityEngine;
using System.Collections.Generic;

public class MailPanel : MonoBehaviour
{
    GameObject window;
    GameObject mask;
    public GameObject mailCell;
    public GameObject mailListWin;
    public GameObject mailInfoWin;

    public UILabel mailInfoWinTitle;
    public UILabel mailInfoLabel;//邮件内容

    public GameObject nonMailNotify;//没有邮件提示

    public GameObject btnSure;
    GameObject _grid;
    GameObject _closeButton;
    MailInfoWin _mailInfoScript;


    List<GameObject> mailUIList = new List<GameObject>();
    /// <summary>
    /// Kept index-aligned with mailUIList: both are filled in the same loop, and deleteMail removes
    /// the same index from each.
    /// </summary>
    List<FishStructs.NewMailInfo> mailList = new List<FishStructs.NewMailInfo>();

    private static MailPanel _instance = null;
    public UIScrollView _scrollView;

    public static MailPanel Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;

        window = transform.Find("Window").gameObject;
        _closeButton = transform.Find("Window/BtnClose").gameObject;
        _grid = transform.Find("Window/MailListWin/Grid").gameObject;
        

        mask = window.transform.Find("black").gameObject;
        // The mask gets a 1380 by 775 collider so touches on the dimmed area hit it rather than
        // widgets behind the window.
        mask.AddComponent<BoxCollider>().size = new Vector3(1380f, 775f, 0);

        UIEventListener.Get(_closeButton).onClick = (GameObject go) =>
        {
            _clkClose();
        };
        UIEventListener.Get(btnSure).onClick = (GameObject go) =>
        {
            closeMainInfoWin();
        };
    }

    void Start()
    {
        Singleton<MailManager>.instance.OnMailListChanged += updateMailUI;
    }

    void _onMailClick(MailUI mailUI)
    {
    }

    void OnDestroy()
    {
        Singleton<MailManager>.instance.OnMailListChanged -= updateMailUI;
    }

    /// <summary>
    /// 显示邮箱面板
    /// </summary>
    public void Show(bool visible)
    {
        window.GetComponent<ShowAnimation>().Show(visible);
        if (visible)
        {
            MainApp.Instance.SetHallSubState((int)HallSubState.Mail);
        }
        else
        {
            closeMainInfoWin();//如果邮件详情是打开的状态则关闭
            MainApp.Instance.SetHallSubState((int)HallSubState.None);
            // Closing always returns the hall to its main window.
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
    }
    /// <summary>
    /// 点击关闭
    /// </summary>
    void _clkClose()
    {
        Show(false);
    }

    /// <summary>
    /// 清除邮箱列表
    /// </summary>
    public void clear() {

        mailUIList.Clear();
        // Destroy takes effect at the end of the frame, so childCount stays fixed during this loop
        // and every old child is removed.
        for (int i = 0; i < _grid.transform.childCount; i++)
        {
            Transform tempTran = _grid.transform.GetChild(i);
            Destroy(tempTran.gameObject);
        }
        // Clearing the list also hides the mail badge.
        MessagePromt.instance.showMsgPromt(MsgPromtType.Mail, false);
    }

    /// <summary>
    /// 更新邮箱列表
    /// </summary>
    public void updateMailUI()
    {
        clear();
        mailList = Singleton<MailManager>.instance.mailList;
        int nMailCount = mailList.Count;

        if (nMailCount == 0) {//没有邮件，显示邮件为空
            nonMailNotify.SetActive(true);
        }
        else
        {
            nonMailNotify.SetActive(false);
        }
        for (int i = 0; i < nMailCount; i++)
        {
            GameObject cell = NGUITools.AddChild(_grid, mailCell);

            // Cell names embed the mail id offset by 100000, so mail 42 gives mail100042.
            cell.name = "mail" + (mailList[i].mail_id + 100000);
            cell.GetComponent<MailUI>().setMaiUI(mailList[i]);
            mailUIList.Add(cell);
        }

        // repositionNow lays out the new cells on the grid's next update, and the scroll view is
        // reset to its start.
        _grid.GetComponent<UIGrid>().repositionNow = true;
        _scrollView.ResetPosition();
    }
    //显示邮件详情
    public void showMailInfo(int mailId, string mailInfo, int money, int coin, int ticket)
    {
        mailInfoWin.SetActive(true);//显示详情窗口
        mailListWin.SetActive(false);
        string senderInfo = LanguageMgr.getValue(130038) + Global.userInfo.nick + ":\n";
        // The MailInfoWin component is looked up on first use and then cached.
        if (_mailInfoScript == null)
        {
            _mailInfoScript = mailInfoWin.GetComponent<MailInfoWin>();
        }
        _mailInfoScript.showMailInfo(mailId, mailInfo, money, coin, ticket);
    }
    //关闭邮件详情界面
    public void closeMainInfoWin()
    {
        mailInfoWin.SetActive(false);//隐藏详情窗口
        mailListWin.SetActive(true);   
        // The reposition is delayed 0.01 s so it runs after the list window has been re-enabled.
        Invoke("repositionGrid",0.01f);
    }

    void repositionGrid()
    {
        _grid.GetComponent<UIGrid>().Reposition();
    }
    /// <summary>
    /// Searches the cells for the id. On the first match, it removes the entry and the cell at the
    /// same index, shows the empty notice and hides the badge if no mail is left, and requests the
    /// list again. An unknown id changes nothing.
    /// </summary>
    public void deleteMail(int mailId)
    {
        int _nMailCount = mailUIList.Count;
        int _mailId = 0;
        for (int i = 0; i < _nMailCount; i++)
        {
            _mailId = mailUIList[i].GetComponent<MailUI>().mailId();
            if (_mailId == mailId)
            {
                mailList.RemoveAt(i);
                Destroy(mailUIList[i]);
                mailUIList.RemoveAt(i);
                if (mailList.Count == 0)
                {
                    MessagePromt.instance.showMsgPromt(MsgPromtType.Mail, false);
                    nonMailNotify.SetActive(true);
                }
                Singleton<MailManager>.instance.reqMailListRequest();
                break;
            }
        }
    }
}
