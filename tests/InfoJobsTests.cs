extern alias server;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// Jobs 51 to 56 of the survey (settings, language, bulletins and marquee, customer service, the
// new-player guide, the slot mini-game), run from the start as a person runs them.
public class InfoJobsTests : ProgramTest
{
    const string Settings = "GameManager/UIRoot/UI_Common/SetWindow";
    const string Set = Settings + "/Window";
    const string Guide = "GameManager/UIRoot/UI_Common/NewerGuide";
    const string Rooms = "GameManager/UIRoot/UI_Hall/SubWindow/NormalRoomPanel/Grid";
    const string Game = "GameManager/UIRoot/UI_Game";
    const string Marquee = "GameManager/UIRoot/UI_Common/AnnoucementManager/Window/Container";
    const string Service = "GameManager/UIRoot/UI_Hall/HallWindow/TopBtnPanel/ServiceSprite";
    const string Reels = "SlotRoom/Machine/Reels";
    const string Spin = "SlotRoom/Spin_Button";

    // Job 51: the volumes, the chat toggle and the joystick side are applied on submit, the closed
    // window leaves none of its widgets on the screen, and they are still there when the program
    // starts again.
    [Fact]
    public void SettingsAreAppliedAndKeptAcrossARestart()
    {
        if (RunElsewhere())
            return;
        LogIn("4701", string.Empty, "0");
        Run("click " + Hall + "/widgetButtonSet");
        Run("type " + Set + "/widgetSliderVoiceBack 0.3");
        Run("type " + Set + "/widgetSliderVoiceSound 0.6");
        Run("click " + Set + "/widgetToggleGameChat");
        Run("click " + Set + "/rockerState");
        Run("click " + Set + "/rockerToggleBg");
        Run("click " + Set + "/widgetButtonSubmit");

        Assert.Equal(0.3f, Singleton<SoundProcess>.instance.GetSoundVolume());
        Assert.Equal(0.6f, NGUITools.soundVolume);
        string scene = Joysticks();
        Assert.Contains("_rightJoystick", scene);
        Assert.DoesNotContain("_leftJoystick", scene);
        Run("wait 1");
        Assert.Equal("SetWindow", Run("show " + Settings).Trim());
        Run("quit");

        Restart(nameof(SettingsAfterRestart));
    }

    public void SettingsAfterRestart(string prefs)
    {
        StartServer();
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", prefs);
        LogIn("4701", string.Empty, "0");
        Run("click " + Hall + "/widgetButtonSet");
        string settings = Run("show " + Set);
        Assert.Contains("widgetSliderVoiceBack  UISlider=\"0.3\"", settings);
        Assert.Contains("widgetSliderVoiceSound  UISlider=\"0.6\"", settings);
        Assert.Contains("widgetToggleGameChat  UIToggle=\"True\"", settings);
        Assert.Contains("widgetToggleImageTexture  UIToggle=\"False\"", settings);
        Assert.Equal(0.3f, Singleton<SoundProcess>.instance.GetSoundVolume());
        Assert.Contains("_rightJoystick", Joysticks());
    }

    // Job 51's joystick switch: off, a tap on the track changes nothing; the check turns it on at
    // the left; the track swaps sides; Cancel drops what was not submitted.
    [Fact]
    public void JoystickSwitchTurnsOnAtTheLeftAndCancelDropsTheChoice()
    {
        if (RunElsewhere())
            return;
        LogIn("4702", string.Empty, "0");
        Assert.DoesNotContain("Joystick", Joysticks());

        Run("click " + Hall + "/widgetButtonSet");
        Run("click " + Set + "/rockerToggleBg");
        Assert.DoesNotContain("rockerCheck", Run("show " + Set));
        Run("click " + Set + "/rockerState");
        Assert.Contains("rockerCheck", Run("show " + Set));
        Run("click " + Set + "/widgetButtonSubmit");
        Assert.Contains("_leftJoystick", Joysticks());
        Assert.Equal((int)CInputManager.JOYSTICK_TYPE.LEFT, PlayerPrefs.GetInt("RockerOpenFlag"));

        Run("click " + Hall + "/widgetButtonSet");
        Run("click " + Set + "/rockerToggleBg");
        Run("click " + Set + "/widgetButtonCancel");
        Assert.Contains("_leftJoystick", Joysticks());
        Assert.Equal((int)CInputManager.JOYSTICK_TYPE.LEFT, PlayerPrefs.GetInt("RockerOpenFlag"));

        Run("click " + Hall + "/widgetButtonSet");
        Run("click " + Set + "/rockerState");
        Run("click " + Set + "/widgetButtonSubmit");
        Assert.DoesNotContain("Joystick", Joysticks());
        Assert.Equal((int)CInputManager.JOYSTICK_TYPE.NULL, PlayerPrefs.GetInt("RockerOpenFlag"));
    }

    // Job 52: the hall app sets English before it starts the game, and the game's screens come
    // from the English table.
    [Fact]
    public void HallLanguageEnglishShowsTheEnglishTable()
    {
        if (RunElsewhere())
            return;
        I2.Loc.LanguageManager.SetLanguage("en_US");
        string hall = LogIn("4703", string.Empty, "0");

        Assert.Equal("0K", LanguageMgr.getValue(130056));
        Assert.Contains("goldLabel  UILabel=\"100K\"", hall);
        string rooms = WaitFor("GameManager/UIRoot/UI_Hall/SubWindow/NormalRoomPanel", "Minimum", 5);
        Assert.Contains("LimitLabel  UILabel=\"Minimum: 100\"", rooms);
    }

    // Job 52's rules: the table answers by its return mode, gives nothing for a key it lacks, and
    // keeps its rows when asked for a table that is not there.
    [Fact]
    public void LanguageTableAnswersByModeAndKeepsItsRowsWhenATableIsMissing()
    {
        if (RunElsewhere())
            return;
        LanguageMgr table = Singleton<LanguageMgr>.instance;
        table.resetDictLanguage("tDictLanguage_en_US");
        Assert.Equal("Quit the game?", LanguageMgr.getValue("130001"));
        Assert.Equal(string.Empty, LanguageMgr.getValue(0));
        Assert.Equal(string.Empty, LanguageMgr.getValue(999999));
        Assert.Equal(string.Empty, LanguageMgr.getValue("key"));

        table.resetDictLanguage("tDictLanguage_xx");
        Assert.Equal("Quit the game?", LanguageMgr.getValue(130001));

        table.setReturnType(LanguageMgr.RETURN_TYPE.KEY);
        Assert.Equal("130001", LanguageMgr.getValue(130001));
        table.setReturnType(LanguageMgr.RETURN_TYPE.EMPTY);
        Assert.Equal(string.Empty, LanguageMgr.getValue(130001));
    }

    // Job 53: the board shows the local notice when no bulletin came, a big catch the server
    // broadcasts scrolls in the marquee, and a stop-server notice asks for confirmation.
    [Fact]
    public void BoardMarqueeAndStopServerNoticeShowWhatTheServerSends()
    {
        if (RunElsewhere())
            return;
        StartMarquee("4704");
        Run("click " + Hall + "/btnBullet");
        string board = Run("show GameManager/UIRoot/UI_Hall/SubWindow/BulletinPanel/Window/BulletinContentManager");
        Assert.Contains("[2bd800]" + LanguageMgr.getValue(130256) + "[-]", board);
        Assert.Contains("[2bd800]2016.8.5[-]", board);
        string note = string.Format(LanguageMgr.getValue(130257), CConfigManage.getString("APPNAME", string.Empty));
        Assert.Contains("[ffd93c]" + note.Replace(" ", string.Empty) + "[-]", board);
        // The idle text is the one the ticker took when it started, before the server's switches.
        string idle = LanguageMgr.getValue(130469);
        Assert.Contains("TextLabel  UILabel=\"" + idle + "\"", WaitFor(Marquee, idle, 3));

        // Room 102 by the name its own key gives it.
        s_server.BroadcastCatch("Alice", 102, 110, 5000);
        string text = "Alice" + LanguageMgr.getValue(123095) + "深海渔场"
            + LanguageMgr.getValue(123096) + DataManager.instance.getFish(110).name;
        Assert.Contains("TextLabel  UILabel=\"" + text + "\"", WaitFor(Marquee, text, 5));

        s_server.NoticeStopServer("Maintenance at 22:00");
        Assert.Contains("LabelMessage  UILabel=\"Maintenance at 22:00\"", WaitFor(Notify, "Maintenance", 3));
    }

    // Job 53's marquee rules: an exchange goes before the catches, split into its text and the
    // item's name with the time cut from its digits; a catch of the bill fish 200001 names the coins.
    [Fact]
    public void MarqueeShowsExchangesFirstAndTheBillFishWithItsCoins()
    {
        if (RunElsewhere())
            return;
        StartMarquee("4705");

        s_server.BroadcastCatch("Carol", 101, 200001, 30);
        s_server.BroadcastOrder("Bob", 1001, new DateTime(2026, 5, 4, 3, 2, 1));
        string order = "Bob" + LanguageMgr.getValue(123095)
            + string.Format(LanguageMgr.getValue(121102), "2026", "05", "04", "03", "02") + LanguageMgr.getValue(123100);
        string marquee = WaitFor(Marquee, "Bob", 5);
        Assert.Contains("TextLabel  UILabel=\"" + order + "\"", marquee);
        Assert.Contains("TextLabel2  UILabel=\"" + DataManager.instance.getItem(1001).name + "\"", marquee);

        string bill = LanguageMgr.getValue(123097) + "Carol" + LanguageMgr.getValue(123095) + DataManager.instance.getRoom(101).roomName
            + LanguageMgr.getValue(123098) + "30" + LanguageMgr.getValue(123099);
        marquee = WaitFor(Marquee, "Carol", 5);
        Assert.Contains("TextLabel  UILabel=\"" + bill + "\"", marquee);
        Assert.Contains("TextLabel2  UILabel=\"\"", marquee);
    }

    // Job 54: the service button opens the service window with the contacts of the config, its
    // online service opens the chat page, and the button opens it again after its close button
    // and after another window.
    [Fact]
    public void ServiceButtonShowsTheConfiguredContactsAndOpensTheChat()
    {
        if (RunElsewhere())
            return;
        LogIn("4706", string.Empty, "0");
        Assert.Equal(string.Empty, Run("show " + Service));

        Run("click " + Hall + "/btnService");
        string contacts = CConfigManage.getString("SERVICEQQ", string.Empty) + "\r\n\r\n" + CConfigManage.getString("SERVICEQQGROUD", string.Empty);
        Assert.Contains("noteLabel  UILabel=\"" + contacts + "\"", Run("show " + Service));
        Run("click " + Service + "/BtnService");
        Assert.Equal(CConfigManage.getString("LIVE800_URL", string.Empty), Application.OpenedUrls[Application.OpenedUrls.Count - 1]);

        Run("click " + Service + "/Window/BtnClose");
        Assert.DoesNotContain("noteLabel", Run("show " + Service));
        Run("click " + Hall + "/btnService");
        Assert.Contains("noteLabel", Run("show " + Service));
        Run("click " + Service + "/Window/BtnClose");
        Run("click " + Hall + "/widgetButtonSet");
        Run("click " + Set + "/widgetButtonClose");
        Run("click " + Hall + "/btnService");
        Assert.Contains("noteLabel", Run("show " + Service));
    }

    // Job 55: a new player's guide in the room: the first guide fires the gun for them, and once
    // ten shots are out the second points at the gun-change button and changes the gun; each step
    // is kept.
    [Fact]
    public void NewPlayerGuideFiresThenChangesTheGunAndKeepsTheSteps()
    {
        if (RunElsewhere())
            return;
        EnterAsNewPlayer("4708");
        Assert.Contains("contentLabel  UILabel=\"" + LanguageMgr.getValue(130021) + "\"", WaitFor(Guide, "goWindow", 5));

        Run("click " + Guide + "/goWindow/circle");
        Assert.Equal(4708u, new FishStructs.ShootRequest(ServerSaw(10009)).uin);
        Assert.Equal((int)Global.GUIDE_STEP.FIRE, PlayerPrefs.GetInt("step"));
        Assert.DoesNotContain("goWindow", Run("show " + Guide));

        string guide = Run("show " + Guide);
        for (int i = 0; i < 40 && !guide.Contains("goWindow"); i++)
        {
            Run("touch 400 300");
            Run("wait 0.25");
            guide = Run("show " + Guide);
        }
        Assert.Equal(10, PlayerPrefs.GetInt("bullet_count"));
        Assert.Contains("Add(Clone)", guide);
        Assert.Contains("contentLabel  UILabel=\"" + LanguageMgr.getValue(130372) + "\"", guide);
        Run("click " + Guide + "/goWindow/circle");
        Assert.Equal(4708u, new FishStructs.ChangeGunRequest(ServerSaw(10008)).uin);
        Assert.Equal(3, PlayerPrefs.GetInt("step"));
    }

    // Job 55's skip: the step label closes a guide and keeps its step, without the shot.
    [Fact]
    public void GuideLabelSkipsTheGuideAndKeepsItsStep()
    {
        if (RunElsewhere())
            return;
        EnterAsNewPlayer("4709");
        WaitFor(Guide, "goWindow", 5);
        Run("click " + Guide + "/goWindow/content/stepLabel");
        Assert.Equal((int)Global.GUIDE_STEP.FIRE, PlayerPrefs.GetInt("step"));
        Assert.Equal("NewerGuide", Run("show " + Guide).Trim());
        Run("wait 0.5");
        lock (s_server.State)
        {
            Assert.DoesNotContain(s_server.State.Requests, r => r.Id == 10009);
        }
    }

    // Job 55's gate: a player whose coins are not a first entry's has the guide marked done in the
    // hall, and the room shows none.
    [Fact]
    public void GuideIsOnlyForAFirstEntry()
    {
        if (RunElsewhere())
            return;
        StartServer();
        PlayerPrefs.SetInt("step", (int)Global.GUIDE_STEP.GIFT);
        LogIn("4710", string.Empty, "0");
        Assert.Equal(6, PlayerPrefs.GetInt("step"));
        WaitFor(Rooms, "Room0", 5);
        Run("click " + Rooms + "/Room0");
        WaitFor(Game, "Player4710", 5);
        Run("wait 0.5");
        Assert.DoesNotContain("goWindow", Run("show " + Guide));
    }

    // Job 56: the hall's script spins and stops the reels; they show the server's cells, the
    // winning line and the win counted up.
    [Fact]
    public void SlotSpinShowsTheAnswersCellsLineAndWin()
    {
        if (RunElsewhere())
            return;
        StartSlot();
        Run("click " + Spin);
        Frames(0.5f);
        Run("click " + Spin);
        Frames(4);

        // The script's first answer: the middle row's first three reels hold symbol 2, on line 1.
        AssertCells(new[] { 0, 4, 6, 1, 7, 2, 2, 2, 5, 3, 8, 1, 3, 0, 4 });
        Assert.StartsWith("Image2  Image=\"icon_3\"", Run("show " + Reels + "/RowImg1/Image2"));
        Assert.Contains("line2  Image=\"line_2\"", Run("show " + Reels));
        Assert.Equal("150", WinShown("SlotRoom/Machine/Win"));
    }

    // Job 56's win tiers, by win over bet: up to 30 the plain win, to 50 the big win, above it the
    // mega win.
    [Fact]
    public void SlotWinTierFollowsTheWinOverTheBet()
    {
        if (RunElsewhere())
            return;
        StartSlot();
        SC_LuaSlotGame reels = GameObject.Find(Reels).GetComponent<SC_LuaSlotGame>();

        SpinTo(reels, "{ cellList = " + Cells + ", lineList = { { id = 2, hits = 3 } }, bet = 100, bonusNum = 0, getBetWin = function() return 3000 end }");
        Assert.Equal("3,000", WinShown("SlotRoom/Machine/Win"));
        SpinTo(reels, "{ cellList = " + Cells + ", lineList = { { id = 2, hits = 3 } }, bet = 100, bonusNum = 0, getBetWin = function() return 3100 end }");
        Assert.Equal("3,100", WinShown("SlotRoom/Machine/BigWin(Clone)"));
        SpinTo(reels, "{ cellList = " + Cells + ", lineList = { { id = 2, hits = 3 } }, bet = 100, bonusNum = 0, getBetWin = function() return 5100 end }");
        Assert.Equal("5,100", WinShown("SlotRoom/Machine/MegaWin(Clone)"));
        Assert.Contains("line3  Image=\"line_3\"", Run("show " + Reels));
    }

    // Job 56's free spins: scatters queue the answer's rounds, each round shows its own cells and
    // win, and the end shows the total the answer gives.
    [Fact]
    public void SlotFreeSpinsPlayEachRoundAndShowTheTotal()
    {
        if (RunElsewhere())
            return;
        StartSlot();
        // The script's third answer gives two free rounds, the first winning 300 on line 1.
        for (int turn = 0; turn < 3; turn++)
        {
            Run("click " + Spin);
            Frames(turn < 2 ? 8 : 2);
        }
        Assert.True(FramesUntil(() => WinShown("SlotRoom/Machine/Win") == "300", 15));
        AssertCells(new[] { 1, 5, 0, 2, 6, 3, 3, 3, 3, 8, 4, 7, 1, 0, 2 });

        Assert.True(FramesUntil(() => Run("show SlotRoom/SC_MessageBox").Contains("FreeSpin"), 10));
        AssertCells(new[] { 2, 6, 4, 8, 0, 1, 0, 7, 5, 3, 6, 2, 8, 4, 1 });
        Assert.Contains("txt  Text=\"Congratulations,FreeSpin total win 300!\"", Run("show SlotRoom/SC_MessageBox"));
        Run("click SlotRoom/SC_MessageBox/ok");
        Frames(0.1f);
        Assert.StartsWith("no object", Run("show SlotRoom/SC_MessageBox"));
        Assert.False(GameObject.Find(Reels).GetComponent<SC_LuaSlotGame>().isStart());
    }

    // Job 56's bonus: three bonus symbols open the book; the whirlpool redraws reels 2 to 4 and
    // the dragon respins reels 1, 3 and 5, each to the cells of its answer.
    [Fact]
    public void SlotBonusRedrawsTheReelsOfTheChosenGame()
    {
        if (RunElsewhere())
            return;
        StartSlot();
        SC_LuaSlotGame reels = GameObject.Find(Reels).GetComponent<SC_LuaSlotGame>();
        string before = "{ 3, 11, 0, 11, 5,  8, 2, 11, 1, 6,  4, 7, 2, 0, 3 }";
        SpinTo(reels, "{ cellList = " + before + ", bet = 100, bonusNum = 3, getBetWin = function() return 0 end }");
        Frames(2);
        Run("click SlotRoom/bonus_book/Whirlpool");
        Frames(8);
        AssertCells(new[] { 3, 9, 9, 9, 5, 8, 9, 9, 9, 6, 4, 9, 9, 9, 3 });
        Assert.Equal("800", WinShown("SlotRoom/Machine/Win"));

        reels.doBonusOk();
        SpinTo(reels, "{ cellList = " + before + ", bet = 100, bonusNum = 3, getBetWin = function() return 0 end }");
        Frames(2);
        Run("click SlotRoom/bonus_book/Dragon");
        Frames(8);
        AssertCells(new[] { 6, 11, 6, 11, 6, 6, 2, 6, 1, 6, 6, 7, 6, 0, 6 });
    }

    // A player on their first entry, with the gift taken (the guide's GIFT step), in the first room.
    static void EnterAsNewPlayer(string uid)
    {
        StartServer();
        s_server.State.GetOrAddUser(uint.Parse(uid)).Coin = GameServer.Server.NEWBIE_COINS;
        PlayerPrefs.SetInt("step", (int)Global.GUIDE_STEP.GIFT);
        LogIn(uid, string.Empty, "0");
        Assert.Equal((int)Global.GUIDE_STEP.GIFT, PlayerPrefs.GetInt("step"));
        WaitFor(Rooms, "Room0", 5);
        Run("click " + Rooms + "/Room0");
    }

    // The game window's joysticks, seen in the first room, which is then left again.
    static string Joysticks()
    {
        WaitFor(Rooms, "Room0", 5);
        Run("click " + Rooms + "/Room0");
        string game = WaitFor(Game, "widgetButtonLeave", 5);
        Run("click " + Game + "/widgetButtonLeave");
        Run("click " + Notify + "/BtnConfirm");
        Assert.True(Left());
        return game;
    }

    const string Cells = "{ 0, 1, 2, 3, 4,  5, 6, 7, 8, 0,  1, 2, 3, 4, 5 }";

    // The marquee scrolls each later text for a second instead of the scene's twelve; the first
    // scroll runs out in game time.
    static void StartMarquee(string uid)
    {
        LogIn(uid, string.Empty, "0");
        SingletonMonoBehavior<AnnoucementManager>.instance.tweenTime = 1;
        Frames(12);
    }

    // The slot room of the start, in a persistent folder of its own, once its reels are ready.
    static void StartSlot()
    {
        StartServer();
        Program.StartSlot();
        Frames(1.5f);
    }

    // The reels hold no network: game time runs ahead of the wall clock.
    static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += 1f / 30f)
        {
            EngineLoop.Step(1f / 30f);
        }
    }

    // A spin and its stop as the hall's script makes them, with the answer it got.
    static void SpinTo(SC_LuaSlotGame reels, string answer)
    {
        reels.onStart();
        reels.setResult((LuaInterface.LuaTable)Lua.main.DoString("return " + answer));
        reels.onStop();
        Frames(5);
    }

    static bool FramesUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.1f)
        {
            Frames(0.1f);
        }
        return done();
    }

    // Each reel's cell of a row holds the symbol's sprite, icon_1 for symbol 0 (an animated
    // symbol plays over it).
    static void AssertCells(int[] cells)
    {
        for (int i = 0; i < cells.Length; i++)
        {
            GameObject cell = GameObject.Find(Reels + "/RowImg" + (i % 5 + 1) + "/Image" + (i / 5 + 1));
            Assert.Equal("icon_" + (cells[i] + 1), cell.GetComponent<UnityEngine.UI.Image>().sprite.name);
        }
    }

    // The counted win under a win's root: its digit pictures, the last character first.
    static string WinShown(string root)
    {
        string[] lines = Run("show " + root).Split('\n');
        StringBuilder win = new StringBuilder();
        foreach (string line in lines)
        {
            string trimmed = line.Trim();
            if (!trimmed.StartsWith("obj") || !trimmed.Contains("slot_number_"))
                continue;
            string digit = trimmed.Substring(trimmed.IndexOf("slot_number_") + "slot_number_".Length).TrimEnd('"');
            win.Insert(0, digit == "10" ? "," : digit);
        }
        return win.ToString();
    }

    // Runs a method of this class in a program of its own, handing it this one's persistent data,
    // as starting the program again would.
    void Restart(string method)
    {
        string prefs = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
        Type type = new Restarted().LoadFromAssemblyName(new AssemblyName("Tests")).GetType(GetType().FullName);
        try
        {
            type.GetMethod(method).Invoke(Activator.CreateInstance(type), new object[] { prefs });
        }
        catch (TargetInvocationException e)
        {
            ExceptionDispatchInfo.Capture(e.InnerException).Throw();
        }
        finally
        {
            type.GetMethod(nameof(End), BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, null);
            Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", prefs);
        }
    }

    sealed class Restarted : AssemblyLoadContext
    {
        static readonly string[] Own = { "Assembly-CSharp", "UnityEngine", "example", "GameServer", "Tests" };

        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(Own, name.Name) < 0)
                return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }
    }
}
