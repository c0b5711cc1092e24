extern alias server;
using System;
using Xunit;
using GameServer = server::GameServer;

// Jobs 44 to 50 of the survey (leaderboards, match rooms, the score match, challenge and athletic
// rooms, the spring festival board, operating activities), run from the start as a person runs them.
public class CompeteJobsTests : ProgramTest
{
    const string HallUI = "GameManager/UIRoot/UI_Hall";
    const string Ranks = HallUI + "/SubWindow/RankPanel";
    const string Activity = HallUI + "/ActivityPanel";
    const string Athletic = HallUI + "/AthleticPanel/Window";
    const string Spring = HallUI + "/SubWindow/SpringFestivalPanel";
    const string FishJoy = HallUI + "/FishJoy";
    const string GameUI = "GameManager/UIRoot/UI_Game";

    // Logs in and lets the login's own hop to the room list (10001) and its queries settle.
    static void Enter(string uid)
    {
        LogIn(uid, string.Empty, "0");
        for (float t = 0; t < 5 && !Saw(10001); t += 0.25f)
            Run("wait 0.25");
        Run("wait 0.5");
    }

    static bool Saw(uint id)
    {
        lock (s_server.State)
        {
            return s_server.State.Requests.Exists(r => r.Id == id);
        }
    }

    // A user the server holds before the test logs in.
    static GameServer.User AddUser(uint uin, long coin, long ticket)
    {
        GameServer.User user = s_server.State.GetOrAddUser(uin);
        user.Coin = coin;
        user.Ticket = ticket;
        return user;
    }

    // The rows of a board in screen order, "rank nick score;" each (a row shows its rank last).
    static string Rows(string screen)
    {
        string rows = string.Empty;
        string nick = string.Empty;
        string score = string.Empty;
        foreach (string line in screen.Split('\n'))
        {
            string text = line.Trim();
            if (text.StartsWith("Name  UILabel="))
                nick = text.Substring(15).TrimEnd('"');
            else if (text.StartsWith("Score  UILabel="))
                score = text.Substring(16).TrimEnd('"');
            else if (text.StartsWith("Rank  UILabel="))
                rows += text.Substring(15).TrimEnd('"') + " " + nick + " " + score + ";";
        }
        return rows;
    }

    // The names of the tabs checked under path, in screen order.
    static string Checked(string path)
    {
        string names = string.Empty;
        foreach (string line in Run("show " + path).Split('\n'))
        {
            if (line.Contains("UIToggle=\"True\""))
                names += " " + line.Trim().Split(' ')[0];
        }
        return names.Trim();
    }

    // Job 44: the coin board ranks every user the server holds by coins, the ticket board, behind
    // its tab, by tickets; a user with no tickets is not on it and reads "not ranked".
    [Fact]
    public void LeaderboardsRankTheUsersByCoinsAndTickets()
    {
        if (RunElsewhere())
            return;
        StartServer();
        AddUser(4401, 300000, 0);
        AddUser(4402, 50000, 9);
        AddUser(4403, 100000, 2);
        Enter("4400");

        Run("click " + Hall + "/btnRank");
        string gold = WaitFor(Ranks + "/GoldRank", "Player4402", 5);
        // Equal coins rank the lower uin first.
        Assert.Equal("1 Player4401 300000;2 Player4400 100000;3 Player4403 100000;4 Player4402 50000;", Rows(gold));
        Assert.Contains("rankLabel  UILabel=\"2\"", gold);
        Assert.DoesNotContain("TicketRank", Run("show " + Ranks));
        Run("click " + Ranks + "/BtnTicket");
        string ticket = WaitFor(Ranks + "/TicketRank", "Player4403", 5);
        Assert.Equal("1 Player4402 9;2 Player4403 2;", Rows(ticket));
        Assert.Contains("rankLabel  UILabel=\"" + LanguageMgr.getValue(130171) + "\"", ticket);
    }

    // Job 50: the activity list, a page's rows with the user's progress, its rule, and a claim
    // that pays once; the claimed row's button takes no second tap, and a row not done sends no
    // claim. A match finished in the session moves its row at once.
    [Fact]
    public void ActivityRowsShowProgressAndPayOnce()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.MatchSeconds = 1;
        AddUser(5000, 5000, 0);
        Enter("5000");
        // A game in the gold challenge room, which ends by itself.
        Run("click " + Hall + "/btnChallenge");
        WaitFor(HallUI + "/ChallengeRoomPanel/Challenge", "Gold Challenge", 5);
        Run("click " + HallUI + "/ChallengeRoomPanel/Challenge/grid/Room" + s_server.State.FindArea(4).Rooms.FindIndex(r => r.Id == 203));
        WaitFor(HallUI + "/RoomInfoWin", "Gold Challenge", 5);
        Run("click " + HallUI + "/RoomInfoWin/Window/roomInfoScript/btnStartGame");
        WaitFor(GameUI + "/resultWin", "ScoreLabel", 5);
        Run("click " + GameUI + "/resultWin/resultConfirm");
        Assert.Equal(3000, s_server.State.FindUser(5000).Coin);

        Run("click " + Hall + "/btnActivity");
        WaitFor(Activity, "Fishing Week", 5);
        Run("click " + Activity + "/ToggleScrollView/ActivityButtonToggle1");
        string page = WaitFor(Activity + "/ActivitySprite", "Finish 1 match", 2);
        Assert.Contains("TitleLabel  UILabel=\"Fishing Week\"", page);
        Assert.Contains("ProcessLabel  UILabel=\"0/3\"", page);
        Run("click " + Activity + "/ActivitySprite/TitleSprite/Button");
        Assert.Contains("Log in, check in", WaitFor(Activity + "/RulePanel", "Log in, check in", 2));

        // Rows go claimable first: "Log in" then "Finish 1 match", then "Check in 3 days" (not done).
        Assert.Contains("Finish 1 match", Run("show " + Activity + "/ActivitySprite/ScrollView/ActivityDataCell1"));
        Run("click " + Activity + "/ActivitySprite/ScrollView/ActivityDataCell2/Button");
        Run("click " + Activity + "/ActivitySprite/ScrollView/ActivityDataCell1/Button");
        WaitFor(Activity + "/ActivitySprite/ScrollView/ActivityDataCell2", LanguageMgr.getValue(150039), 2);
        Assert.Equal(3000 + 800, s_server.State.FindUser(5000).Coin);
        Assert.Equal(new[] { "2:3" }, s_server.State.FindUser(5000).ActivityClaims);
        Assert.DoesNotContain(s_server.State.Requests, r => r.Id == 10361 && new FishStructs.GetOperateActivityRequest(r.Frame).data_id == 2);

        string again = Run("click " + Activity + "/ActivitySprite/ScrollView/ActivityDataCell2/Button");
        Assert.StartsWith("locked", again);
        Assert.Equal(3800, s_server.State.FindUser(5000).Coin);
    }

    // Job 48: what the user catches in an athletic room scores its board of today (flag 1); a day
    // later it is yesterday's board (flag 0), whose rank reward is claimed once.
    [Fact]
    public void AthleticBoardsShowTodayAndYesterdayAndPayYesterdaysRankOnce()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.Luck = new FixedLuck(0);
        AddUser(4800, 1000, 0);
        Enter("4800");
        // A first prize of an item, tickets and diamonds: the room's row shows the item first, and
        // the rule tab's first tier lists all three.
        RewardData first = DataManager.instance.getReward(91);
        first.items[0] = "1001:1";
        first.diamond = 5;
        string item = DataManager.instance.getItem(1001).name;

        Run("click " + Hall + "/btnAthletic");
        Assert.Contains("Label  UILabel=\"" + item + "\"", WaitFor(Athletic + "/AthleticRooms/RoomList/Grid/Room0/Reward1", item, 5));
        Assert.Contains("Label  UILabel=\"30\"", Run("show " + Athletic + "/AthleticRooms/RoomList/Grid/Room0/Reward2"));
        Run("click " + Athletic + "/AthleticRooms/RoomList/Grid/Room0");
        Assert.Equal("BtnRule", Checked(Athletic + "/RoomInfo/Toggle"));
        string tier = Run("show " + Athletic + "/RoomInfo/RuleInfo/grid/cell0");
        Assert.Contains("RankLabel  UILabel=\"" + LanguageMgr.getValue(130097) + 1 + LanguageMgr.getValue(130099) + "\"", tier);
        Assert.Contains("Label  UILabel=\"" + item + "\"", tier);
        Assert.Contains("Label  UILabel=\"5\"", Run("show " + Athletic + "/RoomInfo/RuleInfo/grid/cell0/Reward3"));
        Run("click " + Athletic + "/RoomInfo/Toggle/BtnRankToday");
        Assert.Contains("playerRankLabel  UILabel=\"0\"", WaitFor(Athletic + "/RoomInfo/RankInfoToday", "playerRankLabel  UILabel=\"0\"", 5));
        // The rule and board tabs are one group: the clicked tab alone is checked.
        Assert.Equal("BtnRankToday", Checked(Athletic + "/RoomInfo/Toggle"));
        Run("click " + Athletic + "/RoomInfo/RankInfoToday/enterGameButton");
        Seated("4800");
        Assert.True(ShootUntil("fish_", () => s_catches.Count > 0));
        LeaveRoom();
        long score = CaughtCoins();

        Run("click " + Hall + "/btnAthletic");
        Run("click " + Athletic + "/AthleticRooms/RoomList/Grid/Room0");
        Run("click " + Athletic + "/RoomInfo/Toggle/BtnRankToday");
        string todayBoard = WaitFor(Athletic + "/RoomInfo/RankInfoToday", "Player4800", 5);
        Assert.Equal("1 Player4800 " + score + ";", Rows(todayBoard));
        Assert.Equal(1u, new FishStructs.ArenaRankRequestNew(ServerSaw(10099)).date_flag);

        s_server.State.Clock = () => DateTime.Now.AddDays(1);
        Run("click " + Athletic + "/RoomInfo/Toggle/BtnRankYestoday");
        string yesterday = WaitFor(Athletic + "/RoomInfo/RankInfoYestoday", "Player4800", 5);
        Assert.Equal("1 Player4800 " + score + ";", Rows(yesterday));
        Assert.Contains(LanguageMgr.getValue(130092), yesterday);
        Assert.DoesNotContain("enterGameButton", yesterday);
        Assert.Equal("BtnRankYestoday", Checked(Athletic + "/RoomInfo/Toggle"));

        Run("click " + Athletic + "/RoomInfo/RankInfoYestoday/getRewardButton");
        // tDictReward 91: first place in room 301 pays 30 tickets.
        Assert.Contains(LanguageMgr.getValue(130090) + 30, WaitFor(Notify, LanguageMgr.getValue(130090), 5));
        Assert.Equal(30, s_server.State.FindUser(4800).Ticket);
        Run("click " + Notify + "/BtnConfirm");
        Assert.StartsWith("locked", Run("click " + Athletic + "/RoomInfo/RankInfoYestoday/getRewardButton"));
    }

    // Job 49: what the user catches in an ordinary room scores the spring festival board.
    [Fact]
    public void SpringFestivalBoardRanksTheActivitysScores()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.Luck = new FixedLuck(0);
        AddUser(4900, 1000, 0);
        Enter("4900");

        Run("click " + HallUI + "/SubWindow/NormalRoomPanel/Grid/Room0");
        Seated("4900");
        Assert.True(ShootUntil("fish_", () => s_catches.Count > 0));
        LeaveRoom();
        long score = CaughtCoins();

        Run("click " + Hall + "/btnSpringFes");
        string board = WaitFor(Spring + "/SpringFesRank", "Player4900", 5);
        Assert.Equal("1 Player4900 " + score + ";", Rows(board));
        Assert.Contains("playerRankLabel  UILabel=\"1\"", board);
        Assert.Contains("playerScoreLabel  UILabel=\"" + score + "\"", board);
    }

    // Job 45: the PvP window shows the room's fee, the user's rank and the room's board; too little
    // gold for the fee is refused, enough lets the user in; leaving puts the game's score on the
    // board and shows the result.
    [Fact]
    public void PvpRoomTakesItsFeeAndShowsTheResultOnLeaving()
    {
        if (RunElsewhere())
            return;
        StartServer();
        AddUser(4501, 0, 0).AddScore(201, DateTime.Today, 900);
        AddUser(4500, 500, 0);
        Enter("4500");
        // The last tier's prize of an item, gold and diamonds fills its three slots in that order.
        RewardData last = DataManager.instance.getReward(83);
        last.items[0] = "1001:1";
        last.diamond = 5;

        Run("click " + HallUI + "/BottmPanel/pkBtn");
        string info = WaitFor(FishJoy + "/GameInfoWin", "ConditionLabel  UILabel=\"1000\"", 5);
        Assert.Contains("RankLabel  UILabel=\"" + LanguageMgr.getValue(130451) + "\"", info);
        string rewards = FishJoy + "/GameInfoWin/Scroll View/RewardGrid/";
        Assert.Contains("RankLabel  UILabel=\"" + LanguageMgr.getValue(130097) + 1 + LanguageMgr.getValue(130099) + "\"", Run("show " + rewards + "cell0"));
        Assert.Contains("Label  UILabel=\"" + DataManager.instance.getItem(1001).name + "\"", Run("show " + rewards + "cell2/Reward1"));
        Assert.Contains("Label  UILabel=\"1000\"", Run("show " + rewards + "cell2/Reward2"));
        Assert.Contains("Label  UILabel=\"5\"", Run("show " + rewards + "cell2/Reward3"));
        // The room tabs are one group: the clicked tab alone is checked.
        Assert.Equal("toggle0", Checked(FishJoy + "/PVPWindow/Toggle"));
        Run("click " + FishJoy + "/PVPWindow/Toggle/toggle1");
        Assert.Equal("toggle1", Checked(FishJoy + "/PVPWindow/Toggle"));
        Run("click " + FishJoy + "/PVPWindow/Toggle/toggle0");
        Assert.Equal("toggle0", Checked(FishJoy + "/PVPWindow/Toggle"));
        WaitFor(FishJoy + "/GameInfoWin", "ConditionLabel  UILabel=\"1000\"", 5);
        Run("click " + FishJoy + "/GameInfoWin/Scroll View/RankButton");
        Assert.Equal("1 Player4501 900;", Rows(WaitFor(FishJoy + "/GameInfoWin/RankWindow", "Player4501", 5)));

        Run("click " + FishJoy + "/PVPWindow/SignUpButton");
        Assert.Contains(string.Format(LanguageMgr.getValue(161020), 1000), WaitFor(Notify, "1000", 2));
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains(LanguageMgr.getValue(150116) + 1100, WaitFor(Notify, LanguageMgr.getValue(150116), 5));
        Assert.Null(s_server.State.FindUser(4500).Match);
        Run("click " + Notify + "/BtnCancel");

        s_server.State.FindUser(4500).Coin = 5000;
        Run("click " + FishJoy + "/PVPWindow/SignUpButton");
        Run("click " + Notify + "/BtnConfirm");
        WaitFor(GameUI + "/PvpGameInfoPanel", "LeftTimeLabel", 5);
        Assert.Equal(4000, s_server.State.FindUser(4500).Coin);
        // What the user catches in the room is the game's score.
        s_server.State.AddCatch(4500, 201, 1200);
        Run("click " + GameUI + "/widgetButtonLeave");
        Run("click " + Notify + "/BtnConfirm");
        string result = WaitFor(GameUI + "/GameResultWin", "LabelMessage1  UILabel=\"1200\"", 5);
        Assert.Contains("RankLabel  UILabel=\"" + LanguageMgr.getValue(150005) + "1\"", result);
        Assert.Equal(1200, s_server.State.FindUser(4500).ScoreOn(201, DateTime.Today));
    }

    // Job 46: the score match window shows the run, the user signs up (a second sign-up, for the
    // other room, is refused), the start notice comes when the run starts, and at its end the
    // user's result from the run's ranks.
    [Fact]
    public void ScoreMatchSignsUpOnceAndNoticesTheStartAndTheResult()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.JoySignupSeconds = 3;
        s_server.State.JoyMatchSeconds = 3;
        AddUser(4600, 1000, 0);
        Enter("4600");

        Run("click " + FishJoy + "/RoomEnter/JoyEnter");
        Assert.Contains("PlayerNumLabel  UILabel=\"0/50\"", WaitFor(FishJoy + "/JoyWindow", "PlayerNumLabel  UILabel=\"0/50\"", 5));
        Assert.Contains("TimeLabel2  UILabel=\"" + LanguageMgr.getValue(130454) + "\"", Run("show " + FishJoy + "/GameInfoWin"));
        Run("click " + FishJoy + "/JoyWindow/SignUpButton");
        Assert.Contains(string.Format(LanguageMgr.getValue(161003), 0), WaitFor(Notify, string.Format(LanguageMgr.getValue(161003), 0), 2));
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains(LanguageMgr.getValue(161031), WaitFor(Notify, LanguageMgr.getValue(161031), 5));
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains("PlayerNumLabel  UILabel=\"1/50\"", Run("show " + FishJoy + "/JoyWindow"));

        Run("click " + FishJoy + "/JoyWindow/Toggle/toggle1");
        WaitFor(FishJoy + "/JoyWindow/Toggle/toggle1", "PlayerNumLabel", 5);
        // The room tabs are one group: the clicked tab alone is checked.
        Assert.Equal("toggle1", Checked(FishJoy + "/JoyWindow/Toggle"));
        Run("click " + FishJoy + "/JoyWindow/SignUpButton");
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains(LanguageMgr.getValue(161012), WaitFor(Notify, LanguageMgr.getValue(161012), 5));
        Run("click " + Notify + "/BtnConfirm");

        Assert.Contains("BtnConfirm", WaitFor(HallUI + "/JoyGameStartNorify", "BtnConfirm", 5));
        // Caught in the run's normal room (tDictRoom NOTE 101) while it runs.
        s_server.State.AddCatch(4600, 101, 500);
        Assert.Contains(string.Format(LanguageMgr.getValue(161001), 500, 0, 500, 1), WaitFor(GameUI + "/GameResultWin", "500", 6));
        Assert.Equal(s_server.State.JoySchedules[0].Id, new FishStructs.TalentRankRequest(ServerSaw(10322)).scheduleId);
    }

    // Job 47: a challenge room's fee and entries, its rule behind its tab, a game that ends by
    // itself with its score and rank, and the room locked once the day's entries are used.
    [Fact]
    public void ChallengeRoomGameEndsWithItsResultAndLocksWhenEntriesAreUsed()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.MatchSeconds = 2;
        s_server.State.ChallengeEntriesPerDay = 1;
        AddUser(4701, 0, 0).AddScore(203, DateTime.Today, 300);
        AddUser(4700, 5000, 0);
        Enter("4700");
        string cell = HallUI + "/ChallengeRoomPanel/Challenge/grid/Room" + s_server.State.FindArea(4).Rooms.FindIndex(r => r.Id == 203);

        Run("click " + Hall + "/btnChallenge");
        WaitFor(HallUI + "/ChallengeRoomPanel/Challenge", "Gold Challenge", 5);
        Run("click " + cell);
        string info = WaitFor(HallUI + "/RoomInfoWin", "Gold Challenge", 5);
        Assert.Contains("goldLabel  UILabel=\"2000\"", info);
        Assert.Contains(LanguageMgr.getValue(130118), info);
        Assert.Equal(203u, new FishStructs.UserRankRequest(ServerSaw(10073)).room_id);
        // The rule tab shows the room's rule in the info page's place, and the info tab brings the
        // info page back.
        Assert.Equal("roomInfoToggle", Checked(HallUI + "/RoomInfoWin/Window"));
        Run("click " + HallUI + "/RoomInfoWin/Window/ruleInfoToggle");
        string rule = Run("show " + HallUI + "/RoomInfoWin/Window");
        Assert.Contains("label  UILabel=\"" + DataManager.instance.getRoom(203).roomRule + "\"", rule);
        Assert.DoesNotContain("roomInfoScript", rule);
        Assert.Equal("ruleInfoToggle", Checked(HallUI + "/RoomInfoWin/Window"));
        Run("click " + HallUI + "/RoomInfoWin/Window/roomInfoToggle");
        Assert.DoesNotContain("ruleInfoScript", Run("show " + HallUI + "/RoomInfoWin/Window"));

        Run("click " + HallUI + "/RoomInfoWin/Window/roomInfoScript/btnStartGame");
        WaitFor(GameUI + "/PvpGameInfoPanel", "LeftTimeLabel", 5);
        Assert.Equal(3000, s_server.State.FindUser(4700).Coin);
        s_server.State.AddCatch(4700, 203, 800);
        string result = WaitFor(GameUI + "/resultWin", "ScoreLabel  UILabel=\"800\"", 5);
        Assert.Contains("RankLabel  UILabel=\"1\"", result);
        Assert.Contains("btnChallenge", result);
        Assert.Equal(800, s_server.State.FindUser(4700).ScoreOn(203, DateTime.Today));

        Run("click " + GameUI + "/resultWin/resultConfirm");
        Run("wait 1");
        // Back in the hall, the room list of the first area takes the challenge panel's place.
        Run("click " + Hall + "/btnChallenge");
        WaitFor(HallUI + "/ChallengeRoomPanel/Challenge", "Gold Challenge", 5);
        Run("click " + cell);
        string locked = WaitFor(HallUI + "/RoomInfoWin", LanguageMgr.getValue(130117), 5);
        Assert.Contains(LanguageMgr.getValue(130117), locked);
        Assert.StartsWith("locked", Run("click " + HallUI + "/RoomInfoWin/Window/roomInfoScript/btnStartGame"));
    }

    // The rule the score match sign-up rests on: each refusal the server gives comes up in the
    // words its code names (too few diamonds offers the shop; a full run; a run already started).
    [Fact]
    public void ScoreMatchSignUpRefusalsComeUpInTheirOwnWords()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.JoySignupSeconds = 4;
        AddUser(4610, 1000, 0);
        Enter("4610");

        Run("click " + FishJoy + "/RoomEnter/JoyEnter");
        WaitFor(FishJoy + "/JoyWindow", "PlayerNumLabel  UILabel=\"0/50\"", 5);
        Run("click " + FishJoy + "/JoyWindow/Toggle/toggle1");
        WaitFor(FishJoy + "/JoyWindow/Toggle/toggle1", "PlayerNumLabel  UILabel=\"0/50\"", 5);
        Run("click " + FishJoy + "/JoyWindow/SignUpButton");
        Run("click " + Notify + "/BtnConfirm");
        string diamonds = WaitFor(Notify, LanguageMgr.getValue(161030), 5);
        Assert.Contains(LanguageMgr.getValue(161030), diamonds);
        Assert.Contains("BtnCancel", diamonds);
        Run("click " + Notify + "/BtnCancel");

        s_server.State.JoySchedules.Find(j => j.RoomId == 601).MaxNum = 0;
        Run("click " + FishJoy + "/JoyWindow/Toggle/toggle0");
        WaitFor(FishJoy + "/JoyWindow/Toggle/toggle0", "PlayerNumLabel  UILabel=\"0/0\"", 5);
        Run("click " + FishJoy + "/JoyWindow/SignUpButton");
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains(LanguageMgr.getValue(161013), WaitFor(Notify, LanguageMgr.getValue(161013), 5));
        Run("click " + Notify + "/BtnConfirm");

        s_server.State.JoySchedules.Find(j => j.RoomId == 601).MaxNum = 50;
        Run("wait 4");
        Run("click " + FishJoy + "/JoyWindow/SignUpButton");
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains(LanguageMgr.getValue(161011), WaitFor(Notify, LanguageMgr.getValue(161011), 5));
        Assert.Empty(s_server.State.JoySchedules.FindAll(j => j.Signed.Count > 0));
        Assert.Equal(0, s_server.State.FindUser(4610).Money);
    }

    // The rule the athletic reward rests on: the reward of a rank is the room's tDictReward row
    // whose RANKINGS hold it, to -1 meaning every rank below.
    [Fact]
    public void AthleticRewardOfARankBelowTheNamedOnesIsTheOpenEndedRow()
    {
        if (RunElsewhere())
            return;
        StartServer();
        DateTime yesterday = DateTime.Today.AddDays(-1);
        for (uint i = 0; i < 11; i++)
            AddUser(4820 + i, 0, 0).AddScore(301, yesterday, 1000 - i);
        AddUser(4819, 0, 0).AddScore(301, yesterday, 100);
        Enter("4819");

        Run("click " + Hall + "/btnAthletic");
        Run("click " + Athletic + "/AthleticRooms/RoomList/Grid/Room0");
        Run("click " + Athletic + "/RoomInfo/Toggle/BtnRankYestoday");
        string board = WaitFor(Athletic + "/RoomInfo/RankInfoYestoday", "playerRankLabel  UILabel=\"12\"", 5);
        Assert.Contains("12 Player4819 100;", Rows(board));
        Run("click " + Athletic + "/RoomInfo/RankInfoYestoday/getRewardButton");
        // tDictReward 93: ranks 11 and below in room 301 pay 1 ticket.
        Assert.Contains(LanguageMgr.getValue(130090) + 1 + LanguageMgr.getValue(130045), WaitFor(Notify, LanguageMgr.getValue(130090), 5));
        Assert.Equal(1, s_server.State.FindUser(4819).Ticket);
    }

    // The rule the PvP sign-up rests on: while no PvP room is open (110373 status 0) the window
    // says so and asks for no room.
    [Fact]
    public void PvpSignUpWhileNoRoomIsOpenIsRefusedOnTheSpot()
    {
        if (RunElsewhere())
            return;
        StartServer();
        string closed = DateTime.Now.AddHours(2).ToString("HHmm") + "-" + DateTime.Now.AddHours(3).ToString("HHmm");
        foreach (GameServer.Room room in s_server.State.FindArea(4).Rooms)
            room.OpenTimes = closed;
        AddUser(4510, 5000, 0);
        Enter("4510");

        Run("click " + HallUI + "/BottmPanel/pkBtn");
        Assert.Contains(LanguageMgr.getValue(LanguageKey.JOY_MATCH_MIDDLE), WaitFor(FishJoy + "/PVPWindow", "GameStatusLabel", 5));
        WaitFor(FishJoy + "/GameInfoWin", "ConditionLabel  UILabel=\"1000\"", 5);
        Run("click " + FishJoy + "/PVPWindow/SignUpButton");
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains(LanguageMgr.getValue(161021), WaitFor(Notify, LanguageMgr.getValue(161021), 2));
        Run("wait 0.5");
        Assert.DoesNotContain(s_server.State.Requests, r => r.Id == 10002);
        Assert.Equal(5000, s_server.State.FindUser(4510).Coin);
    }
}
