// The start: does the hall app's part (design section 4). It builds the start scene's roots as
// placeholders holding the components the scene holds, hands the hall's identity to `sc`, and runs
// the console. Usage: example [uid] [token] [stones] [golds] [language], or example slot for the
// hall's slot room
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public static class Program
{
    // The panels whose static instance is set in their Awake and that nothing in the code creates.
    static readonly Type[] CommonPanels = {
        typeof(NotifyWindow), typeof(WaitWindow), typeof(GameNotify), typeof(MessagePromt), typeof(TipsPanel),
        typeof(GoldEffect), typeof(GuideManager), typeof(NewerGuide), typeof(PassWdGetWindow), typeof(LoginPanel),
        typeof(ShopPanel), typeof(RechargePanel), typeof(FirstChargePanel), typeof(PinppPayChannel), typeof(SetWindow),
        typeof(AccountInfoPanel), typeof(VipInfoWidget), typeof(VipNotice), typeof(VipNoticeWindow), typeof(VipGift),
        typeof(VipPackagePanel),
        typeof(LackOfCoin), typeof(ExchangePanel), typeof(CdKeyNotifyWindow),
        typeof(EnterNoticeWindow), typeof(BagPanel), typeof(DonateWindow), typeof(SharpTimeGiftPanel),
        typeof(OnlineGiftPanel), typeof(AwarPanel), typeof(AnnoucementManager) };
    // The account window's edit widgets, in the panel its profile page opens them from.
    static readonly Type[] AccountWidgets = {
        typeof(NickNameWidget), typeof(PasswordWidget), typeof(PhoneNumberWidget), typeof(EmailWidget), typeof(PortraitWidget) };
    static readonly Type[] HallPanels = {
        typeof(BottmPanel), typeof(FishJoy), typeof(DailyTaskPanel), typeof(TaskTipPanel), typeof(TaskClickEvent),
        typeof(ActivityPanel), typeof(AthleticPanel), typeof(ChallengeRoomPanel), typeof(TablePanel), typeof(TableWindow),
        typeof(RoomInfoWin), typeof(RoomListWin), typeof(RoomSelect), typeof(BulletinContentManager), typeof(JoySignNotify),
        typeof(JoyGameStartNorify) };
    static readonly Type[] GamePanels = {
        typeof(GameInfoWin), typeof(GameResultWin), typeof(PvpGameInfoPanel), typeof(SeatGuidePanel),
        typeof(SeatController), typeof(AutofireController), typeof(PowerGuide), typeof(ButtonShow) };
    // The windows and marks that the code opens (show(true), showPanel(true), SetActive(true)), under
    // UIRoot; they start hidden, as their prefabs hold them.
    static readonly string[] Closed = {
        "UI_Common/GameNotify", "UI_Common/MessagePromt/mailPromt", "UI_Common/MessagePromt/chatPromt",
        "UI_Common/MessagePromt/knapsackPromt", "UI_Common/MessagePromt/ActivityPromt", "UI_Common/TipsPanel/Window",
        "UI_Common/GuideManager/bindAccount", "UI_Common/PassWdGetWindow/Window", "UI_Common/RechargePanel/Window",
        "UI_Common/FirstChargePanel/Window", "UI_Common/PinppPayChannel/Window",
        "UI_Common/VipInfoWidget/vipGiftInfo", "UI_Common/VipNotice/VipPoint0", "UI_Common/VipNotice/VipPoint1",
        "UI_Common/VipNotice/VipPoint2", "UI_Common/VipNotice/VipPoint3", "UI_Common/VipNoticeWindow/Window",
        "UI_Common/VipGift", "UI_Common/VipPackagePanel/Window", "UI_Common/LackOfCoin/Window",
        "UI_Common/ExchangePanel/itemInfoWin/ContainMoney", "UI_Common/ExchangePanel/itemInfoWin/ContainOther",
        "UI_Common/CdKeyNotifyWindow/Window", "UI_Common/EnterNoticeWindow/Window", "UI_Common/BagPanel/Window",
        "UI_Common/SharpTimeGiftPanel/Window", "UI_Common/AwarPanel/Window", "UI_Hall/SubWindow/NormalRoomPanel",
        "UI_Hall/SubWindow/StoragePanel", "UI_Hall/SubWindow/FriendPanel", "UI_Hall/SubWindow/TaskPanel",
        "UI_Hall/SubWindow/GiftPanel/Window", "UI_Hall/SubWindow/CheckInPanel/Window",
        "UI_Hall/SubWindow/CheckInPanel/newMessagePromt", "UI_Hall/SubWindow/MailPanel/Window",
        "UI_Hall/SubWindow/BulletinPanel", "UI_Hall/BottmPanel/pkBtn/Notify", "UI_Hall/FishJoy/GameAvailableNotify",
        "UI_Hall/FishJoy/JoyWindow", "UI_Hall/FishJoy/HelpWindow", "UI_Hall/DailyTaskPanel/Window",
        "UI_Hall/DailyTaskPanel/rewardNotify", "UI_Hall/DailyTaskPanel/rewardWin", "UI_Hall/TaskTipPanel", "UI_Hall/ActivityPanel",
        "UI_Hall/ActivityPanel/RulePanel/RuleWindow", "UI_Hall/AthleticPanel/Window", "UI_Hall/ChallengeRoomPanel",
        "UI_Hall/TablePanel/Window", "UI_Hall/RoomInfoWin/Window" };
    static readonly Type[] GameScene = {
        typeof(Spawner), typeof(FireMgr), typeof(LockMarkController),
        typeof(CoinOverlay), typeof(PowerEffect), typeof(ParticleManager), typeof(NumberSprites), typeof(ScoreNumSprites) };

    public static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "slot")
        {
            StartSlot();
        }
        else
        {
            // The hall sets its language before it starts the game.
            if (args.Length > 4)
            {
                I2.Loc.LanguageManager.SetLanguage(args[4]);
            }
            Start(args.Length > 0 ? args[0] : "1048685", args.Length > 1 ? args[1] : string.Empty, args.Length > 2 ? args[2] : "0",
                args.Length > 3 ? args[3] : "0");
        }
        ConsoleHost.Run(Console.In, Console.Out);
        return 0;
    }

    // The hall's slot room, whose host is the hall's Lua: the bundles the hall has loaded, the room
    // with the reels and the sounds, and slot/slot.lua unpacked where the hall keeps its scripts.
    public static void StartSlot()
    {
        foreach (string bundle in new[] { "slotgame.ab", "slot_bigwin.ab", "slot_megawin.ab", "slot_book.ab", "slot_wild",
            "slot_scatter", "slot_bonus", "slot_icon_effect", "free_spin", "slot_auto" })
        {
            API.BundleTable[bundle] = new AssetBundle();
        }
        GameObject room = GameObject.CreatePlaceholder("SlotRoom");
        room.tag = "UI";
        room.AddComponent<SlotSoundManager>();
        SC_LuaSlotGame reels = room.transform.Find("Machine/Reels").gameObject.AddComponent<SC_LuaSlotGame>();
        string script = SC_LuaDefine.getLuaPath("slot");
        Directory.CreateDirectory(Path.GetDirectoryName(script));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "slot", "slot.lua"), script, true);
        SC_LuaBehaviour lua = room.AddComponent<SC_LuaBehaviour>();
        lua.DoFile("slot.lua");
        lua.CallMethod("start", room, reels, typeof(UIEventListener), typeof(SC_LuaTween), typeof(UnityEngine.Object));
    }

    // The defaults are GameManager's own: its userId and its empty token. The golds are the hall's
    // coins that the login draws into the game.
    public static void Start(string uid, string token, string stones, string golds = "0")
    {
        sc.gameManager.fishUid = uid;
        sc.gameManager.token = token;
        sc.gameManager.stones = stones;
        sc.gameManager.exchangeGolds = golds;

        // The app carries its StreamingAssets folder. It holds no data.zip, so the boot's first launch
        // takes its loose files.
        Directory.CreateDirectory(Application.streamingAssetsPath);
        // The loading bar hides its own object, so it sits below the boot object.
        GameObject boot = GameObject.CreatePlaceholder("GlobalGenerator");
        boot.transform.Find("GameLoading").gameObject.AddComponent<GameLoading>();
        boot.AddComponent<GlobalGenerator>();

        GameObject background = GameObject.CreatePlaceholder("GameBackground");
        background.tag = "GameBackground";
        background.AddComponent<GameBackground>();
        GameObject scene = GameObject.CreatePlaceholder("GameScene");
        scene.tag = "GameScene";
        foreach (Type t in GameScene)
        {
            scene.AddComponent(t);
        }
        // The coin burst hides every child of its object when a player leaves, so it has one of its own.
        scene.transform.Find("BombCoinEffect").gameObject.AddComponent<BombCoinEffect>();
        // FireMgr's four seats in seat order, each a gun base holding its GunControl.
        GameObject[] guns = new GameObject[4];
        for (int i = 0; i < guns.Length; i++)
        {
            guns[i] = scene.transform.Find("Guns/Gun" + i + "/GunControl").gameObject;
            guns[i].AddComponent<Gun>();
            // The gun's picture, where the end of the double-power gun plays its effect.
            guns[i].transform.Find("Gun/Picture");
        }
        scene.GetComponent<FireMgr>().guns = guns;
        // The game camera sees the fish's paths from x -8.9 to 8.9 and y -5 to 5; walls round
        // that view bounce the bullets, the top and bottom ones tagged to turn a bullet as a
        // ceiling does, the sides as a side wall does.
        Camera view = background.GetComponent<GameBackground>().gameCamera;
        view.tag = "MainCamera";
        view.orthographicSize = 5f;
        Wall(scene, "Top", "Border_Top", new Vector3(0f, 5.25f, 0f), new Vector2(20f, 0.5f));
        Wall(scene, "Bottom", "Border_Top", new Vector3(0f, -5.25f, 0f), new Vector2(20f, 0.5f));
        Wall(scene, "Left", "Border_Left", new Vector3(-9.14f, 0f, 0f), new Vector2(0.5f, 11f));
        Wall(scene, "Right", "Border_Left", new Vector3(9.14f, 0f, 0f), new Vector2(0.5f, 11f));
        // The digit pictures the number sprites hand out; the art is not here, so they are blank.
        Sprite[] digits = new Sprite[10];
        for (int i = 0; i < digits.Length; i++)
        {
            digits[i] = new Sprite();
        }
        scene.GetComponent<NumberSprites>().spritelist = digits;
        scene.GetComponent<ScoreNumSprites>().spritelist = digits;
        // What the fish and bullet prefabs hold that the game relies on: a fish is drawn, and its
        // body, tagged Fish, is drawn and is its box; a bullet is a body with a box.
        Resources.DescribePrefabs("GameScene/Fish/", fish =>
        {
            fish.AddComponent<SpriteRenderer>();
            GameObject body = fish.transform.Find("body").gameObject;
            body.tag = "Fish";
            body.AddComponent<SpriteRenderer>();
            body.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.5f);
        });
        Resources.DescribePrefabs("GameScene/Bullet@/", bullet =>
        {
            bullet.AddComponent<Rigidbody2D>();
            bullet.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.4f);
        });

        // UpdateManager enables the GameManager once it has handed over the identity.
        GameObject gm = GameObject.CreatePlaceholder("GameManager");
        gm.AddComponent<MainApp>();
        gm.AddComponent<NetManager>();
        gm.AddComponent<GameManager>().enabled = false;
        gm.AddComponent<UpdateManager>();
        gm.AddComponent<AppsFlyerMgr>();

        Transform ui = gm.transform.Find("UIRoot");
        ui.Find("Camera").gameObject.AddComponent<UICamera>();
        Panels(ui.Find("UI_Common").gameObject, CommonPanels);
        // Fields that point at what the code finds by name: the password window's window (the blank
        // made for its phone field stands for nothing, as Awake points that field into the window),
        // which holds its close button, and the container of the marquee's texts, whose window holds
        // its icon. The blank made for the entry notice's font stands for nothing either, as Awake
        // points that field at its message's font.
        PassWdGetWindow password = PassWdGetWindow.instance;
        DropBlanks(password.transform, "goWindowObject", "phoneNum");
        password.goWindowObject = password.transform.Find("Window").gameObject;
        Into(password.goWindowObject.transform, password.clkClose);
        AnnoucementManager marquee = SingletonMonoBehavior<AnnoucementManager>.instance;
        DropBlanks(marquee.transform, "container");
        marquee.container = marquee.transform.Find("Window/Container").gameObject;
        Into(marquee.window.transform, marquee.annouceIcon);
        DropBlanks(EnterNoticeWindow.instance.transform, "bitmapFont");
        // The parts that panels reach through their fields sit in the windows that the panels open
        // and close: the invite popup's buttons and text (it and the mobile-charge notice open when
        // told), the settings' toggles, sliders and buttons, the VIP panel's level, bar and button,
        // the VIP notice's text and the sharp-time gifts' grid.
        GameNotify notify = GameNotify.instance;
        Into(notify.window.transform, notify.btnClose, notify.btnEnter, notify.notifyInfoLabel);
        notify.window.SetActive(false);
        notify.mobileCharge.SetActive(false);
        SetWindow settings = SetWindow.Instance;
        Into(settings.transform.Find("Window"), settings.widgetButtonSubmit, settings.widgetButtonCancel, settings.widgetButtonClose,
            settings.widgetToggleImageTexture, settings.widgetToggleImageParticle, settings.widgetSliderVoiceBack,
            settings.widgetSliderVoiceSound, settings.widgetToggleGameChat, settings.widgetToggleGameSpriteNum, settings.rockerState,
            settings.rockerToggle, settings.rockerToggleBg, settings.rockerThumb, settings.rockerCheck);
        RechargePanel vip = RechargePanel.Instance;
        Into(vip.transform.Find("Window"), vip.btnVip, vip.vipLevelLabel, vip.nextLevelLabel, vip.slider, vip.des);
        Into(VipNoticeWindow.Instance.transform.Find("Window"), VipNoticeWindow.Instance.desLabel);
        Into(SharpTimeGiftPanel.instance.transform.Find("Window"), SharpTimeGiftPanel.instance.grid);
        // The shop's tabs, one group; ShopPanel switches them.
        Group(ShopPanel.Instance.transform.Find("Window/Toggle"), 9, "toggle0", "toggle1", "toggle2");
        // The bag's item and order pages, each shown by its tab.
        Tabs(BagPanel.instance.transform.Find("Window"), 2, "ToggleBag:PanelItem", "ToggleOrder:PanelOrder");
        // The exchange amount widget sits in the gold and diamond pane of the exchange panel's item
        // popup, beside its slider and buttons, and reads the popup's ticket label; it wakes when
        // the popup opens. The popup holds the item's labels, icon and back button; each pane holds
        // its exchange button, the gold and diamond one sending the amount the widget holds.
        ExchangePanel exchange = ExchangePanel.instance;
        exchange.itemInfoWin.SetActive(false);
        Into(exchange.itemInfoWin.transform, exchange.ContainMoney, exchange.ContainOther, exchange.itemIcon, exchange.itemNameLabel,
            exchange.itemPriceLabel, exchange.itemDesLabel, exchange.btnBack);
        Into(exchange.ContainMoney.transform, exchange.btnExchange);
        Into(exchange.ContainOther.transform, exchange.btnExchange_1);
        exchange.ContainMoney.transform.Find("ExchangeNum").gameObject.AddComponent<ExchangeNum>();
        DropBlanks(exchange.transform, "ticketLabel");
        exchange.ticketLabel = exchange.itemInfoWin.transform.Find("Exchange/TicketLabel").GetComponent<UILabel>();
        // The new-player guide's window holds its pointer, circle and text; it opens hidden, and a
        // guide shows it.
        NewerGuide guide = NewerGuide.instance;
        Into(guide.goWindow.transform, guide.director, guide.circle, guide.content);
        guide.goWindow.SetActive(false);
        // The account window's pages sit where AccountInfoPanel finds them, each shown by its tab (one
        // toggle group); the window opens hidden.
        Transform account = ui.Find("UI_Common/AccountInfoPanel/Window");
        account.Find("AccountInfo/InfoShowPanel").gameObject.AddComponent<InfoShowPanel>();
        Panels(account.Find("AccountInfo/InfoSetPanels").gameObject, AccountWidgets);
        account.Find("UserChange").gameObject.AddComponent<UserChange>();
        account.Find("RealNameAuthentication").gameObject.AddComponent<RealNameAuthenticationWidget>();
        for (int i = 0; i < 4; i++)
        {
            UISprite head = account.Find("AccountInfo/InfoSetPanels/PortraitWidget/Portrait" + i).GetComponent<UISprite>();
            head.spriteName = head.name;
            PortraitWidget.instance.portraitList.Add(head);
        }
        Tabs(account, 1, "BtnBindInfo:AccountInfo", "BtnChangeUser:UserChange", "BtnRealNameAuthentication:RealNameAuthentication");
        account.gameObject.SetActive(false);
        GameObject game = ui.Find("UI_Game").gameObject;
        GameWindow gameWindow = game.AddComponent<GameWindow>();
        // The challenge result window holds its buttons, gold label and closing countdown, and the
        // help panel its close button; GameWindow opens and closes both.
        Into(gameWindow.resultWin.transform, gameWindow.resultConfirm, gameWindow.btnChallenge, gameWindow.goldLabel,
            gameWindow.closeTimeLabel);
        Into(gameWindow.panelHelp.transform, gameWindow.btnCloseHelp);
        game.AddComponent<GameController>();
        // Shooting and the heartbeat's delay watch start and stop with the game window, which
        // GameController.Show turns on when the player enters a room and off when they leave.
        game.AddComponent<ShootManager>();
        // The panels that index a list by seat hold one object a seat, as in the scene;
        // SeatController binds its buttons in Awake, so it wakes with its list filled.
        GameObject seats = game.transform.Find("SeatController").gameObject;
        seats.SetActive(false);
        Panels(game, GamePanels);
        SeatList(seats.GetComponent<SeatController>().joinButtonList, seats, "BtnJoin");
        seats.SetActive(true);
        SeatList(SeatGuidePanel.instance.maskList, SeatGuidePanel.instance.gameObject, "Mask");
        SeatList(PowerGuide.instance.noticeList, PowerGuide.instance.gameObject, "Notice");
        SeatList(VipNotice.Instance.vipPointList, VipNotice.Instance.gameObject, "VipPoint");
        // The windows built so far have started (the marquee hides itself then) when the hall opens on
        // them.
        EngineLoop.Step(0f);
        GameObject hall = ui.Find("UI_Hall").gameObject;
        // The service window stays hidden until its button opens it.
        hall.transform.Find("HallWindow/TopBtnPanel/ServiceSprite").gameObject.SetActive(false);
        hall.AddComponent<HallController>();
        // The room info window holds its room's info and rule pages, the info page's tab and the
        // room's labels; the rule page waits, hidden, for its tab.
        hall.transform.Find("RoomInfoWin/ruleInfoScript").gameObject.SetActive(false);
        Panels(hall, HallPanels);
        // The challenge panel's room list window is the challenge room list.
        DropBlanks(ChallengeRoomPanel.instance.transform, "roomListWin");
        RoomListWin.instance.transform.parent = ChallengeRoomPanel.instance.transform;
        ChallengeRoomPanel.instance.roomListWin = RoomListWin.instance.gameObject;
        RoomInfoWin roomInfo = RoomInfoWin.instance;
        Into(roomInfo.transform.Find("Window"), roomInfo.roomInfoToggle, roomInfo.roomInfoScript, roomInfo.ruleInfoScript,
            roomInfo.roomNameLabel, roomInfo.timeLabel);
        // Its info tab and a rule tab, one group, each showing its page.
        Tabs(roomInfo.transform.Find("Window"), 7, "roomInfoToggle:roomInfoScript", "ruleInfoToggle:ruleInfoScript");
        TaskPrefabs(hall);
        // Parts of the hall's panels that the panels only find by name. The mail reader hides itself
        // on waking. The chat window holds its world and private pages and is closed until the hall
        // opens it; each opening asks for the free message count.
        Transform chat = hall.transform.Find("SubWindow/ChatPanel");
        WorldChatInfo world = chat.Find("WorldChatInfo").gameObject.AddComponent<WorldChatInfo>();
        PrivateChatInfo talk = chat.Find("PrivateChatInfo").gameObject.AddComponent<PrivateChatInfo>();
        // A name's popup holds its buttons and opens when the name is tapped (the private page's
        // popup is never opened); the contact picker holds the contacts and opens from its button.
        // Each page is shown by its tab, the private one also when a name's chat button turns its
        // tab on.
        Into(world.buttonWin.transform, world.btnMakeFriend, world.btnChat, world.btnAddToBlacklist);
        world.buttonWin.SetActive(false);
        Into(talk.friendListWin.transform, talk.friendListGrid);
        talk.friendListWin.SetActive(false);
        talk.buttonWin.SetActive(false);
        Into(chat, world.privateToggle);
        Tabs(chat, 8, "worldToggle:WorldChatInfo", "privateToggle:PrivateChatInfo");
        chat.gameObject.SetActive(false);
        // The friend panel's add window opens from its add button.
        GameObject addFriend = hall.transform.Find("SubWindow/FriendPanel/AddFriendPanel").gameObject;
        addFriend.AddComponent<AddFriendPanel>();
        addFriend.SetActive(false);
        MailInfoWin reader = hall.transform.Find("SubWindow/MailPanel/mailInfoWin").gameObject.AddComponent<MailInfoWin>();
        // The mail list that the reader takes the place of is the one holding the mail grid, its
        // scroll view and its empty-box notice; the reader's title, text and button are the
        // reader's own.
        MailPanel mail = MailPanel.Instance;
        DropBlanks(mail.transform, "mailListWin", "mailInfoWinTitle", "mailInfoLabel", "btnSure");
        mail.mailListWin = mail.transform.Find("Window/MailListWin").gameObject;
        Into(mail.mailListWin.transform, mail._scrollView, mail.nonMailNotify);
        mail.mailInfoWinTitle = reader.mailInfoWinTitle;
        mail.mailInfoLabel = reader.mailInfoLabel;
        mail.btnSure = reader.btnSure;
        // The board's text sits in the bulletin window, and the daily tasks' list in their window,
        // with the reward popup holding its text and button; the athletic panel's text sits in its
        // window.
        BulletinContentManager.instance.transform.parent = hall.transform.Find("SubWindow/BulletinPanel/Window");
        DailyTaskPanel daily = DailyTaskPanel.instance;
        Into(daily.transform.Find("Window"), daily.scrollView);
        Into(daily.scrollView.transform, daily.grid);
        Into(daily.rewardWin.transform, daily.rewardGoldLabel, daily.sureButton);
        Into(AthleticPanel.instance.transform.Find("Window"), AthleticPanel.instance.desLabel);
        // The share and CD-key pages wait, hidden, for their activity tabs (types 2 and 5); neither is
        // an activity page, so its tab finds no ActivitySprite on it.
        foreach ((string name, Type type) in new[] { ("ShareSprite", typeof(Share)), ("CdkeySprite", typeof(ExchangeCdKey)) })
        {
            GameObject page = hall.transform.Find("ActivityPanel/" + name).gameObject;
            page.SetActive(false);
            page.AddComponent(type);
            page.HoldsNoOtherComponents();
        }
        CompetePrefabs(hall);
        CellPrefabs(hall, scene);
        foreach (string path in Closed)
        {
            ui.Find(path).gameObject.SetActive(false);
        }
    }

    static void SeatList(List<GameObject> list, GameObject panel, string name)
    {
        for (int i = 0; i < 4; i++)
        {
            list.Add(panel.transform.Find(name + i).gameObject);
        }
    }

    static void Wall(GameObject scene, string name, string tag, Vector3 position, Vector2 size)
    {
        GameObject wall = scene.transform.Find("Borders/" + name).gameObject;
        wall.tag = tag;
        wall.transform.position = position;
        wall.AddComponent<BoxCollider2D>().size = size;
    }

    static void Panels(GameObject parent, Type[] types)
    {
        foreach (Type t in types)
        {
            parent.transform.Find(t.Name).gameObject.AddComponent(t);
        }
    }

    // What the hall's rank and activity prefabs hold below their panels, which the code reaches
    // only through them: each board's list inside its scroll view with the rank row prefab (the
    // rows' four rank colours), the athletic room's two boards (1 today, 0 yesterday), the match
    // info pane's place and rank window, the activity toggles (one group) with one toggled page
    // each, and the panels hidden until shown, so that a board asks for its list once it opens.
    static void CompetePrefabs(GameObject hall)
    {
        GameObject row = Resources.Load("RankCell", typeof(GameObject)) as GameObject;
        RankCell cell = row.AddComponent<RankCell>();
        cell.TextColorTop = new Color[] { Color.white, Color.white, Color.white, Color.white };
        cell.TextColorBottom = new Color[] { Color.white, Color.white, Color.white, Color.white };

        GameObject rankPanel = hall.transform.Find("SubWindow/RankPanel").gameObject;
        rankPanel.SetActive(false);
        GoldRank gold = rankPanel.transform.Find("GoldRank").gameObject.AddComponent<GoldRank>();
        gold.grid.transform.parent = gold.transform.Find("Scroll View");
        gold.rankCellPrefab = RankRow(gold.transform, gold.grid, row);
        TicketRank ticket = rankPanel.transform.Find("TicketRank").gameObject.AddComponent<TicketRank>();
        ticket.grid.transform.parent = ticket.transform.Find("Scroll View");
        ticket.rankCellPrefab = RankRow(ticket.transform, ticket.grid, row);
        // The coin and ticket boards, each shown by its tab.
        Tabs(rankPanel.transform, 3, "BtnGold:GoldRank", "BtnTicket:TicketRank");

        Transform roomInfo = hall.transform.Find("AthleticPanel/Window/RoomInfo");
        roomInfo.gameObject.SetActive(false);
        AthleticBoard(roomInfo.Find("RankInfoToday").gameObject, row, false, true).rankType = 1;
        AthleticBoard(roomInfo.Find("RankInfoYestoday").gameObject, row, true, false).rankType = 0;
        // The room's rule and board tabs, one group; AthleticPanel switches them and their pages.
        Group(roomInfo.Find("Toggle"), 6, "BtnRule", "BtnRankYestoday", "BtnRankToday");
        GameObject springPanel = hall.transform.Find("SubWindow/SpringFestivalPanel").gameObject;
        springPanel.SetActive(false);
        AthleticBoard(springPanel.transform.Find("SpringFesRank").gameObject, row, false, false);

        // The match info pane and its rank window sit in the PvP and score match panel, beside the
        // windows that fill them.
        Transform info = GameInfoWin.instance.transform;
        info.parent = hall.transform.Find("FishJoy");
        hall.transform.Find("FishJoy/PVPWindow").gameObject.SetActive(false);
        // The PvP and the score match windows' room tabs, one group each; the windows switch them.
        Group(hall.transform.Find("FishJoy/PVPWindow/Toggle"), 4, "toggle0", "toggle1", "toggle2");
        Group(hall.transform.Find("FishJoy/JoyWindow/Toggle"), 5, "toggle0", "toggle1", "toggle2");
        // The match notices and the PvP result show their windows only when told.
        hall.transform.Find("JoyGameStartNorify/Window").gameObject.SetActive(false);
        hall.transform.Find("JoySignNotify/Comeon").gameObject.SetActive(false);
        GameResultWin.instance.transform.Find("Window").gameObject.SetActive(false);
        GameResultWin.instance.transform.Find("TextLabel").gameObject.SetActive(false);
        GameObject rankWindow = info.Find("RankWindow").gameObject;
        rankWindow.SetActive(false);
        PvpRankWindow pvpRank = rankWindow.AddComponent<PvpRankWindow>();
        DropBlanks(rankWindow.transform, "rankCell");
        pvpRank.rankCell = row;

        ActivityPanel activity = hall.transform.Find("ActivityPanel").GetComponent<ActivityPanel>();
        activity.btnToggle = Prefab<ActivityButtonToggle>(activity, "btnToggle");
        GameObject activityToggle = activity.btnToggle;
        activityToggle.AddComponent<UIToggle>().group = 1;
        activityToggle.AddComponent<UIToggledObjects>().activate.Add(null);
        ActivityButtonToggle toggle = activityToggle.GetComponent<ActivityButtonToggle>();
        toggle.activitySpritePrefab = Prefab<ActivitySprite>(toggle, "activitySpritePrefab");
        ActivitySprite page = toggle.activitySpritePrefab.GetComponent<ActivitySprite>();
        page.activityDataCell = Prefab<ActivityDataCell>(page, "activityDataCell");
        activity.eventTaskCell = Prefab<EventTaskCell>(activity, "eventTaskCell");
    }

    // The row and cell prefabs that the panels clone, most of them then asking for a component.
    static void CellPrefabs(GameObject hall, GameObject scene)
    {
        ShopPanel.Instance.rechargeItemPrefab = Prefab<RechargeItemUI>(ShopPanel.Instance, "rechargeItemPrefab");
        BagPanel.instance.prefabItem = Prefab(BagPanel.instance, "prefabItem");
        BagPanel.instance.prefabOrder = Prefab(BagPanel.instance, "prefabOrder");
        SharpTimeGiftPanel.instance.giftCell = Prefab(SharpTimeGiftPanel.instance, "giftCell");
        OnlineGiftPanel.instance.giftCell = Prefab(OnlineGiftPanel.instance, "giftCell");
        GoldEffect.instance.coin = Prefab(GoldEffect.instance, "coin");
        GoldEffect.instance.giftParticle = Prefab(GoldEffect.instance, "giftParticle");
        // The table list's grid builds from its cell prefab.
        TablePanel tables = TablePanel.instance;
        UIQWGrid tableGrid = tables.transform.Find("Window/Scroll View/Grid").GetComponent<UIQWGrid>();
        tableGrid.cellObejct = tables.tableCellPrefab = Prefab(tables, "tableCellPrefab");
        DropBlanks(tableGrid.transform, "cellObejct");
        GameNotify.instance.notifyCell = Prefab<NotifyCell>(GameNotify.instance, "notifyCell");
        CdKeyNotifyWindow.Instance.rewardCell = Prefab<RewardCell>(CdKeyNotifyWindow.Instance, "rewardCell");
        VipPackagePanel.instance.vipPackageCell = Prefab<VipPackageCell>(VipPackagePanel.instance, "vipPackageCell");
        MailPanel.Instance.mailCell = Prefab<MailUI>(MailPanel.Instance, "mailCell");
        DailyTaskPanel.instance.taskCell = Prefab<DailyTaskCell>(DailyTaskPanel.instance, "taskCell");
        AthleticPanel.instance.athleticRoomCell = Prefab<AthleticRoomCell>(AthleticPanel.instance, "athleticRoomCell");
        RoomListWin.instance.roomCellPrefab = Prefab<ChallengeRoomCell>(RoomListWin.instance, "roomCellPrefab");
        RoomListPanel rooms = hall.transform.Find("SubWindow/NormalRoomPanel").GetComponent<RoomListPanel>();
        rooms.roomCellPrefab = Prefab<RoomUI>(rooms, "roomCellPrefab");
        FriendPanel friends = hall.transform.Find("SubWindow/FriendPanel").GetComponent<FriendPanel>();
        friends.friendListCellPrefab = Prefab<Friend>(friends, "friendListCellPrefab");
        friends.blackListCellPrefab = Prefab(friends, "blackListCellPrefab");
        WorldChatInfo world = hall.transform.Find("SubWindow/ChatPanel/WorldChatInfo").GetComponent<WorldChatInfo>();
        world.label = Prefab<UILabel>(world, "label");
        PrivateChatInfo chat = hall.transform.Find("SubWindow/ChatPanel/PrivateChatInfo").GetComponent<PrivateChatInfo>();
        chat.label = Prefab<UILabel>(chat, "label");
        chat.friendPrefab = Prefab(chat, "friendPrefab");
        CoinOverlay coins = scene.GetComponent<CoinOverlay>();
        coins.Coin = Prefab<ShowCoinItem>(coins, "Coin");
    }

    // A prefab that the code clones and then asks for a component holds it before it is cloned.
    static GameObject Prefab<T>(Component owner, string field) where T : Component
    {
        GameObject prefab = Prefab(owner, field);
        prefab.AddComponent<T>();
        return prefab;
    }

    // A prefab that the code clones takes the place of the blank child made for the field that
    // points at it.
    static GameObject Prefab(Component owner, string field)
    {
        DropBlanks(owner.transform, field);
        return Resources.Load(owner.GetType().Name + "/" + field, typeof(GameObject)) as GameObject;
    }

    // Parts (objects or components) that a panel reaches through its fields, in the window that
    // holds them.
    static void Into(Transform window, params UnityEngine.Object[] parts)
    {
        foreach (UnityEngine.Object part in parts)
        {
            (part is GameObject go ? go.transform : ((Component)part).transform).parent = window;
        }
    }

    // A panel's tabs, one toggle group, each showing its page ("tab:page", under parent) while it is
    // on; the first is checked and the other pages wait, hidden, as the prefab holds them.
    static void Tabs(Transform parent, int group, params string[] tabs)
    {
        for (int i = 0; i < tabs.Length; i++)
        {
            string[] names = tabs[i].Split(':');
            UIToggle toggle = parent.Find(names[0]).GetComponent<UIToggle>();
            GameObject page = parent.Find(names[1]).gameObject;
            toggle.group = group;
            toggle.value = i == 0;
            toggle.gameObject.AddComponent<UIToggledObjects>().activate.Add(page);
            page.SetActive(i == 0);
        }
    }

    // Tabs whose panel switches them and their pages itself: only one toggle group.
    static void Group(Transform parent, int group, params string[] tabs)
    {
        foreach (string tab in tabs)
        {
            parent.Find(tab).GetComponent<UIToggle>().group = group;
        }
    }

    // AthleticRank (and SpringFesRank) add their rows to the grid in their scroll view. A board holds
    // the claim button or the enter-game button only where it has one; it wakes, hidden, later.
    static AthleticRank AthleticBoard(GameObject board, GameObject row, bool claims, bool enters)
    {
        AthleticRank rank = board.name == "SpringFesRank" ? board.AddComponent<SpringFesRank>() : board.AddComponent<AthleticRank>();
        DropBlanks(board.transform, "grid", "_grid", "scrollView");
        if (!claims)
        {
            DropBlanks(board.transform, "getRewardButton");
            rank.getRewardButton = null;
        }
        if (!enters)
        {
            DropBlanks(board.transform, "enterGameButton");
            rank.enterGameButton = null;
        }
        rank.grid = rank.transform.Find("Scroll View/Grid").gameObject;
        rank._grid = rank.grid.GetComponent<UIQWGrid>();
        rank.scrollView = rank.transform.Find("Scroll View").GetComponent<UIQWScrollView>();
        rank.rankCellPrefab = RankRow(board.transform, rank._grid, row);
        return rank;
    }

    // The board's row prefab, in place of the blank children made for the fields that point at it.
    static GameObject RankRow(Transform board, UIQWGrid grid, GameObject row)
    {
        DropBlanks(board, "rankCellPrefab");
        DropBlanks(grid.transform, "cellObejct");
        return row;
    }

    // The blank children made for fields that the prefab points elsewhere.
    static void DropBlanks(Transform parent, params string[] names)
    {
        foreach (Transform child in parent)
        {
            if (Array.IndexOf(names, child.name) >= 0)
            {
                UnityEngine.Object.Destroy(child.gameObject);
            }
        }
    }

    // The lists the task prefabs fill, which the code indexes: the five liveness milestones
    // (ActiveReward keeps five states) and the seven days of the seven-day gift (one a daily-gift
    // row of tDictActivity).
    static void TaskPrefabs(GameObject hall)
    {
        ActiveReward liveness = hall.transform.Find("DailyTaskPanel/Window/Reward").GetComponent<ActiveReward>();
        for (int i = 0; i < 5; i++)
        {
            liveness.rewardIconList.Add(liveness.transform.Find("Icon" + i).gameObject);
            liveness.activeLableList.Add(liveness.transform.Find("Active" + i).GetComponent<UILabel>());
        }
        GiftPanel gift = hall.transform.Find("SubWindow/GiftPanel").GetComponent<GiftPanel>();
        for (int i = 0; i < 7; i++)
        {
            gift.dayUiList.Add(gift.transform.Find("Window/Day" + i).GetComponent<DayUI>());
        }
        // The gift's window holds its take button and VIP line.
        Into(gift.transform.Find("Window"), gift.btnAccept, gift.vip_item);
    }
}
