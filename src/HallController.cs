/*
 * Switches the lobby between its sub-windows. Setting NowWin first closes the panel recorded in
 * _currentPanel, choosing how to close it by the outgoing window. It then opens the panel of the
 * new window and records the object to close next time. Awake caches the sub-panels found under
 * fixed child paths, while most other panels are reached through their own static instances. Show
 * and showHall toggle the hall, sub-window and guide roots together with the hall background, and
 * Show(true) also resets the state to Hall.
 */
using UnityEngine;


public class HallController : MonoBehaviour
{
    /// <summary>
    /// hallWindow, subWindow and guideWindow are toggled together by Show and showHall.
    /// </summary>
    public GameObject hallWindow;
    public GameObject subWindow;
    public GameObject loginWindow;
    public GameObject guideWindow;
    public UITexture bg;

    HallWindow hall;
    RoomListPanel room;
    GameType gameType;
    StorageWindow storage;
    FriendPanel friend;
    TaskPanel task;
    ChatPanel chat;
    GiftPanel gift;
    CheckInPanel checkIn;
    MailPanel mail;
    RankPanel rank;
    ActivityRankPanel activityRank;
    ActivityPanel activity;
    BulletinBoardPanel bulletin;
    ServiceWindow serviceWindow;
    VipNoticeWindow vipNoticeWindow;

    /// <summary>
    /// The GameObject that the next change of NowWin closes. Depending on the case that recorded
    /// it, this is either a panel's root or its Window child.
    /// </summary>
    GameObject _currentPanel;

    /// <summary>
    /// Set in Awake. It is null before this object awakes, and the last one to awake wins.
    /// </summary>
    static HallController instance = null;
    public static HallController Instance
    {
        get
        {
            return instance;
        }
    }

    HallSunWin nowWin;
    public HallSunWin NowWin
    {
        set
        {
            // Setting the current value does nothing, so assigning Hall while already at Hall also
            // skips ShowRoomList.
            if (nowWin == value)
            {
                return;
            }

            if (_currentPanel != null)
            {
                // How the old panel closes depends on the outgoing window. Exchange, VipPackage
                // and service panels are deactivated at once, and Hall closes nothing. All other
                // panels play their ShowAnimation out, so each such object needs a ShowAnimation
                // component; otherwise GetComponent returns null and the call throws.
                if (nowWin == HallSunWin.Exchange || nowWin == HallSunWin.VipPackage)
                {
                    _currentPanel.SetActive(false);
                }
                else if (nowWin == HallSunWin.Hall)
                {

                }
                else if (nowWin == HallSunWin.service)
                {
                    _currentPanel.SetActive(false);
                }
                else
                {
                    _currentPanel.GetComponent<ShowAnimation>().Show(false);
                }

                // Matched by object name: leaving the challenge room also hides the room info
                // window.
                if (_currentPanel.name == "ChallengeRoomPanel")
                {
                    RoomInfoWin.instance.showPanel(false);
                }
            }

            // Assigned before the switch, so code run by the open calls below already reads the
            // new window from the getter.
            nowWin = value;

            // Cases that do not assign _currentPanel (Hall and values with no case) leave the
            // previous panel recorded, so the next switch closes that panel again.
            switch (nowWin)
            {
                case HallSunWin.Hall:

                    // The room list is shown only after login and outside a game.
                    if (GameManager.instance.haveLogind&&!Singleton<SceneManager>.instance.IsInGame)
                    {
                        HallWindow.Instance.ShowRoomList();
                    }
                    break;
                case HallSunWin.Room:
                    room.Show(true);
                    Singleton<DonateManager>.instance.showRequest();
                    _currentPanel = room.gameObject;
                    break;
                case HallSunWin.Bag:
                    BagPanel.instance.Show(true);
                    // For singleton panels the recorded object is their Window child rather than
                    // the panel root, so closing hides or animates only that child.
                    _currentPanel = BagPanel.instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.Shop:
                    ShopPanel.Instance.Show(true);
                    _currentPanel = ShopPanel.Instance.gameObject.transform.Find("Window").gameObject;

                    break;
                case HallSunWin.Info:
                    Singleton<AccountInfoManager>.instance.show();
                    _currentPanel = AccountInfoPanel.instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.Friend:
                    friend.Show(true);
                    _currentPanel = friend.gameObject;
                    break;
                case HallSunWin.Storage:
                    storage.Show(true);
                    _currentPanel = storage.gameObject;
                    break;
                case HallSunWin.Task:
                    task.showPanel(true);
                    _currentPanel = task.gameObject;
                    break;
                case HallSunWin.Chat:
                    chat.Show(true);
                    _currentPanel = chat.gameObject;
                    break;
                case HallSunWin.Gift:
                    gift.Show(true);
                    Singleton<GiftManager>.instance.reqDailyGiftRequest();
                    _currentPanel = gift.gameObject;
                    break;
                case HallSunWin.Set:
                    SetWindow.Instance.Show(true);
                    _currentPanel = SetWindow.Instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.Mail:
                    MailPanel.Instance.Show(true);
                    _currentPanel = MailPanel.Instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.CheckIn:
                    // This case only sends the check-in status request. It records the Window
                    // child but does not show the panel itself, and DailyTask works the same way.
                    Singleton<CheckInManager>.instance.reqCheckInStatusRequest();

                    _currentPanel = CheckInPanel.Instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.VipPackage:
                    Singleton<VipPackageManager>.instance.show();
                    _currentPanel = VipPackagePanel.instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.Challenge:
                    ChallengeRoomPanel.instance.Show(true);
                    _currentPanel = ChallengeRoomPanel.instance.gameObject;
                    break;
                 case HallSunWin.Exchange:
                    {
                        // The exchange shop list is requested before the panel opens.
                        DataCenter.getModule<CDataExchange>().requestShopList();
                        ExchangePanel.instance.Show(true);
                        _currentPanel = ExchangePanel.instance.gameObject.transform.Find("Window").gameObject;
                        break;
                    }
               
                case HallSunWin.Rank:
                    rank.Show(true);
                    _currentPanel = rank.gameObject;
                    break;
                case HallSunWin.FirstRecharge:
                    FirstChargePanel.instance.Show(true);
                    _currentPanel = FirstChargePanel.instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.Activity:
                    ActivityPanel.instance.Show(true);
                    _currentPanel = ActivityPanel.instance.gameObject;
                    break;
                case HallSunWin.BulletinBoard:
                    bulletin.Show(true);
                    _currentPanel = bulletin.gameObject;
                    break;
                case HallSunWin.Athletic:
                    AthleticPanel.instance.Show(true);
                    _currentPanel = AthleticPanel.instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.SharpTime:
                    SharpTimeGiftPanel.instance.showPanel(true);
                    _currentPanel = SharpTimeGiftPanel.instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.Table:
                    Singleton<DonateManager>.instance.showRequest();
                    TablePanel.instance.Show(true);
                    _currentPanel = TablePanel.instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.ActivityRank:
                    activityRank.Show(true);
                    _currentPanel = activityRank.gameObject;
                    break;
                case HallSunWin.Recharge:
                    RechargePanel.Instance.Show(true);
                    _currentPanel = RechargePanel.Instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.VipNoticeWindow:
                    VipNoticeWindow.Instance.Show(true);
                    _currentPanel = VipNoticeWindow.Instance.gameObject.transform.Find("Window").gameObject;
                    break;
                case HallSunWin.PK:
                    FishJoy.instance.Show(true);
                    // The PK window is FishJoy's PvP window, opened through FishJoy.Show and
                    // closed later through its ShowAnimation.
                    _currentPanel = FishJoy.instance.pvpWindow.gameObject;
                    break;
                case HallSunWin.service:
                    // The window's close button hides its children only, so each opening shows
                    // them, and the hall stays at Hall under it for the next click to open it again.
                    serviceWindow.gameObject.SetActive(true);
                    serviceWindow.showWindow(true);
                    nowWin = HallSunWin.Hall;
                    break;
                case HallSunWin.DailyTask:
                    Singleton<DailyTaskManager>.instance.requestTaskList();
                    _currentPanel = DailyTaskPanel.instance.gameObject.transform.Find("Window").gameObject;
                    break;
                default:
                    break;
            }
        }

        get
        {
            return nowWin;
        }
    }

    /// <summary>
    /// Each path must match the child hierarchy. Find returns null for a missing child, and
    /// GetComponent on it then throws, which stops Awake and leaves the later fields null.
    /// </summary>
    void Awake()
    {
        instance = this;

        hall = transform.Find("HallWindow/HallWindow").GetComponent<HallWindow>();
        room = transform.Find("SubWindow/NormalRoomPanel").GetComponent<RoomListPanel>();
        storage = transform.Find("SubWindow/StoragePanel").GetComponent<StorageWindow>();
        friend = transform.Find("SubWindow/FriendPanel").GetComponent<FriendPanel>();
        task = transform.Find("SubWindow/TaskPanel").GetComponent<TaskPanel>();
        chat = transform.Find("SubWindow/ChatPanel").GetComponent<ChatPanel>();
        gift = transform.Find("SubWindow/GiftPanel").GetComponent<GiftPanel>();
        checkIn = transform.Find("SubWindow/CheckInPanel").GetComponent<CheckInPanel>();
        mail = transform.Find("SubWindow/MailPanel").GetComponent<MailPanel>();
        rank = transform.Find("SubWindow/RankPanel").GetComponent<RankPanel>();
        activityRank = transform.Find("SubWindow/SpringFestivalPanel").GetComponent<ActivityRankPanel>();
        bulletin = transform.Find("SubWindow/BulletinPanel").GetComponent<BulletinBoardPanel>();
        serviceWindow = transform.Find("HallWindow/TopBtnPanel/ServiceSprite").GetComponent<ServiceWindow>();
	}

    /// <summary>
    /// Hiding leaves NowWin unchanged, so the open sub-panel stays recorded. Showing resets the
    /// state to Hall, which closes that panel unless the state is already Hall. Example: with Shop
    /// open, Show(false) and then Show(true) plays the shop window's ShowAnimation out.
    /// </summary>
    public void Show(bool visible)
    {
        hallWindow.SetActive(visible);
        subWindow.SetActive(visible);
        guideWindow.SetActive(visible);

        if (visible)
        {
            NowWin = HallSunWin.Hall;
        }
 
        GameBackground.instance.showHallBG(visible);
    }

    /// <summary>
    /// Uses the same roots and background as Show(true), but leaves the window state as it is.
    /// </summary>
    public void showHall()
    {
        hallWindow.SetActive(true);
        subWindow.SetActive(true);
        guideWindow.SetActive(true);

        GameBackground.instance.showHallBG(true);
    }

    void Start()
    {
        // In the scene named DynUpdate the background comes through AssetManager; in any other
        // scene it is loaded from Resources.
        if (Application.loadedLevelName == "DynUpdate")
        {
            bg.mainTexture = Singleton<AssetManager>.instance.getOrLoadAsset("bg", "GameBackground/Bg/") as Texture;
        }
        else
        {
            bg.mainTexture = Resources.Load("GameBackground/Bg/bg") as Texture;
        }
    }

    private void InitWindow()
    {    
        hall.Show(true);
        storage.Show(false);
        friend.Show(false);
        task.showPanel(false);
        chat.Show(false);
        gift.Show(false);
        ShopPanel.Instance.Show(false);       
        AccountInfoPanel.instance.Show(false);
        SetWindow.Instance.Show(false);
    }

    public void showFirstRechargePanel()
    {
        // An empty recharge list does nothing. Otherwise only the first entry's buy_flag counts: 1
        // opens the first-recharge panel, and any other value hides the hall's first-recharge
        // button.
        if (Singleton<HallManager>.instance.rechargeList.Count > 0)
        {
            if (Singleton<HallManager>.instance.rechargeList[0].buy_flag == 1)
            {
                HallController.Instance.ChangeWindow(HallSunWin.FirstRecharge);
            }
            else
            {
                HallWindow.Instance.btnFirstRecharge.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Method form of the NowWin setter, with the same close-then-open behaviour.
    /// </summary>
    public void ChangeWindow(HallSunWin value)
    {
        NowWin = value;
    }

    public void showLogin(bool visible)
    {
        LoginPanel.instance.showPanel(visible);
    }

    public void EnterGame()
    {
        // Show(false) hides the hall roots and background without touching NowWin, and only then
        // is the game view shown.
        Show(false);

        GameController.Instance.Show(true);
    }

    void hideCommonPanel()
    {
        if (HallController.instance.NowWin != HallSunWin.Hall)
        {
            SetWindow.Instance.Show(false);
            ShopPanel.Instance.Show(false);
            AccountInfoPanel.instance.Show(false);          
            RoomInfoWin.instance.showPanel(false);
            FirstChargePanel.instance.Show(false);
        }
    }
}

/// <summary>
/// Keys of the NowWin switch, with Hall as the resting state. LuPan, VipUpgrade and None have no
/// case, so choosing one of them only closes the current panel.
/// </summary>
public enum HallSunWin
{
    Hall,
    Room,
    Bag,
    Shop,
    Info,
    Friend,
    Storage,
    Task,
    Chat,
    Gift,
    Set,
    Mail,
    CheckIn,
    Challenge,
    VipPackage,
    Exchange,
    Rank,
    FirstRecharge,
    Activity,
    BulletinBoard,
    Athletic,
    SharpTime,
    Table,
    LuPan,
    VipUpgrade,
    ActivityRank,
    Recharge,
    service,
    VipNoticeWindow,
    PK,
    DailyTask,
    None,
}
