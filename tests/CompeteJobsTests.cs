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

    // Job 44: the coin board ranks every user the server holds by coins, the ticket board by
    // tickets; a user with no tickets is not on it and reads "not ranked".
    [Fact]
    public void LeaderboardsRankTheUsersByCoinsAndTickets()
    {
        if (RunElsewhere())
            return;
        StartServer();
        AddUser(4401, 300000, 0);
        AddUser(4402, 50000, 9);
        AddUser(4403, 100000, 2);
        LogIn("4400", string.Empty, "0");

        Run("click " + Hall + "/btnRank");
        string gold = WaitFor(Ranks + "/GoldRank", "Player4402", 5);
        // Equal coins rank the lower uin first.
        Assert.Equal("1 Player4401 300000;2 Player4400 100000;3 Player4403 100000;4 Player4402 50000;", Rows(gold));
        Assert.Contains("rankLabel  UILabel=\"2\"", gold);
        string ticket = Run("show " + Ranks + "/TicketRank");
        Assert.Equal("1 Player4402 9;2 Player4403 2;", Rows(ticket));
        Assert.Contains("rankLabel  UILabel=\"" + LanguageMgr.getValue(130171) + "\"", ticket);
    }

    // Job 50: the activity list, a page's rows with the user's progress, its rule, and a claim
    // that pays once; the claimed row's button takes no second tap, and a row not done sends no
    // claim.
    [Fact]
    public void ActivityRowsShowProgressAndPayOnce()
    {
        if (RunElsewhere())
            return;
        StartServer();
        AddUser(5000, 1000, 0).MatchesPlayed = 1;
        LogIn("5000", string.Empty, "0");
        // The panel is built from the list and rows the login asked for.
        ServerSaw(10360);
        Run("wait 0.5");

        Run("click " + Hall + "/btnActivity");
        WaitFor(Activity, "Fishing Week", 5);
        Run("click " + Activity + "/ToggleScrollView/ActivityButtonToggle1");
        string page = WaitFor(Activity + "/ActivitySprite", "Finish 1 match", 2);
        Assert.Contains("TitleLabel  UILabel=\"Fishing Week\"", page);
        Assert.Contains("ProcessLabel  UILabel=\"0/3\"", page);
        Run("click " + Activity + "/ActivitySprite/TitleSprite/Button");
        Assert.Contains("Log in, check in", WaitFor(Activity + "/RulePanel", "Log in, check in", 2));

        // Rows go claimable first: "Log in" then "Finish 1 match", then "Check in 3 days" (not done).
        Run("click " + Activity + "/ActivitySprite/ScrollView/ActivityDataCell2/Button");
        Run("click " + Activity + "/ActivitySprite/ScrollView/ActivityDataCell0/Button");
        WaitFor(Activity + "/ActivitySprite/ScrollView/ActivityDataCell2", LanguageMgr.getValue(150039), 2);
        Assert.Equal(1000 + 500, s_server.State.FindUser(5000).Coin);
        Assert.Equal(new[] { "2:1" }, s_server.State.FindUser(5000).ActivityClaims);
        Assert.DoesNotContain(s_server.State.Requests, r => r.Id == 10361 && new FishStructs.GetOperateActivityRequest(r.Frame).data_id == 2);

        string again = Run("click " + Activity + "/ActivitySprite/ScrollView/ActivityDataCell2/Button");
        Assert.StartsWith("locked", again);
        Assert.Equal(1500, s_server.State.FindUser(5000).Coin);
    }

    // Job 48: an athletic room's board of today (flag 1) and of yesterday (flag 0), and the claim of
    // yesterday's rank reward, which pays once.
    [Fact]
    public void AthleticBoardsShowTodayAndYesterdayAndPayYesterdaysRankOnce()
    {
        if (RunElsewhere())
            return;
        StartServer();
        DateTime today = DateTime.Today;
        AddUser(4801, 0, 0).AddScore(301, today, 700);
        AddUser(4802, 0, 0).AddScore(301, today.AddDays(-1), 300);
        AddUser(4800, 1000, 0).AddScore(301, today.AddDays(-1), 800);
        LogIn("4800", string.Empty, "0");

        Run("click " + Hall + "/btnAthletic");
        Run("click " + Athletic + "/AthleticRooms/RoomList/Grid/Room0");
        Run("click " + Athletic + "/RoomInfo/Toggle/BtnRankToday");
        string todayBoard = WaitFor(Athletic + "/RoomInfo/RankInfoToday", "Player4801", 5);
        Assert.Equal("1 Player4801 700;", Rows(todayBoard));
        Assert.Contains("playerRankLabel  UILabel=\"0\"", todayBoard);
        Assert.Equal(1u, new FishStructs.ArenaRankRequestNew(ServerSaw(10099)).date_flag);

        Run("click " + Athletic + "/RoomInfo/Toggle/BtnRankYestoday");
        string yesterday = WaitFor(Athletic + "/RoomInfo/RankInfoYestoday", "Player4802", 5);
        Assert.Equal("1 Player4800 800;2 Player4802 300;", Rows(yesterday));
        Assert.Contains("playerScoreLabel  UILabel=\"800\"", yesterday);
        Assert.Contains(LanguageMgr.getValue(130092), yesterday);

        Run("click " + Athletic + "/RoomInfo/RankInfoYestoday/getRewardButton");
        // tDictReward 91: first place in room 301 pays 30 tickets.
        Assert.Contains(LanguageMgr.getValue(130090) + 30, WaitFor(Notify, LanguageMgr.getValue(130090), 5));
        Assert.Equal(30, s_server.State.FindUser(4800).Ticket);
        Run("click " + Notify + "/BtnConfirm");
        Assert.StartsWith("locked", Run("click " + Athletic + "/RoomInfo/RankInfoYestoday/getRewardButton"));

        // Opened again, the board says the reward is taken.
        Run("click " + Athletic + "/RoomInfo/Toggle/BtnRankToday");
        Run("click " + Athletic + "/RoomInfo/Toggle/BtnRankYestoday");
        Run("wait 1");
        Assert.Contains(LanguageMgr.getValue(130093), Run("show " + Athletic + "/RoomInfo/RankInfoYestoday"));
        Assert.Equal(30, s_server.State.FindUser(4800).Ticket);
    }

    // Job 49: the spring festival board ranks the users' scores of the activity over its whole run.
    [Fact]
    public void SpringFestivalBoardRanksTheActivitysScores()
    {
        if (RunElsewhere())
            return;
        StartServer();
        DateTime today = DateTime.Today;
        AddUser(4901, 0, 0).AddScore(3, today.AddDays(-2), 900);
        GameServer.User me = AddUser(4900, 1000, 0);
        me.AddScore(3, today.AddDays(-1), 400);
        me.AddScore(3, today, 250);
        LogIn("4900", string.Empty, "0");

        Run("click " + Hall + "/btnSpringFes");
        string board = WaitFor(Spring + "/SpringFesRank", "Player4901", 5);
        Assert.Equal("1 Player4901 900;2 Player4900 400;", Rows(board));
        Assert.Contains("playerRankLabel  UILabel=\"2\"", board);
        Assert.Contains("playerScoreLabel  UILabel=\"400\"", board);
    }
}
