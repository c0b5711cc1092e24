extern alias server;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// Jobs 1, 8 and 9 of the survey, run from the start as a person runs them.
public class StartJobsTests : ProgramTest
{
    // Job 1: the hall app's identity logs in; when the server goes away the client says so, and its
    // retry logs in again once the server is back.
    [Fact]
    public void LogsInWithTheHallIdentityAndReconnectsWhenTheServerIsBack()
    {
        if (RunElsewhere())
            return;
        string hall = LogIn("4242", "tok-4242", "7");
        Assert.Contains("goldLabel  UILabel=\"10" + LanguageMgr.getValue(130056) + "\"", hall);
        Assert.Contains("ticketLabel  UILabel=\"7\"", hall);
        FishStructs.protoRalranorAuthorizeReq login = new FishStructs.protoRalranorAuthorizeReq(ServerSaw(9003));
        Assert.Equal(4242, login.userId);
        Assert.Equal("tok-4242", login.reserve);

        s_server.Stop();
        Assert.Contains(LanguageMgr.getValue(130273), WaitFor(Notify, LanguageMgr.getValue(130273), 5));

        s_server = new GameServer.Server(s_server.Port, s_server.HttpPort);
        s_server.State.GetOrAddUser(4242).Coin = 2500;
        s_server.Start();
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains("goldLabel  UILabel=\"2500\"", WaitFor(Hall, "2500", 10));
    }

    // Job 1: a refused login shows the refusal, never fills the hall, and its confirm hands the
    // player back to the hall app offline.
    [Fact]
    public void RefusedLoginShowsTheRefusalAndStaysOutOfTheHall()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.Refused[4343] = 3;
        Program.Start("4343", string.Empty, "0");
        Assert.Contains(LanguageMgr.getValue(130281), WaitFor(Notify, LanguageMgr.getValue(130281), 10));
        Assert.DoesNotContain("Player4343", Run("show " + Hall));

        Run("click " + Notify + "/BtnConfirm");
        Assert.Equal(new[] { "ReturnHallFromFishAndOffline" }, sc.gameManager.calls);
    }

    // Jobs 1 and 8: the login draws the coins the hall app hands over (10331); the return button
    // hands the coins back (10332) and, on the reply, returns to the hall app.
    [Fact]
    public void ReturnButtonDepositsTheCoinsAndHandsBackToTheHall()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(4444).Coin = 2000;
        Program.Start("4444", string.Empty, "0", "500");
        // The button waits for the login's draw of the hall's coins to be answered.
        Assert.Contains("goldLabel  UILabel=\"2500\"", WaitFor(Hall, "2500", 10));
        Assert.Equal(500L, new FishStructs.Draw3rdWealthRequest(ServerSaw(10331)).coin);

        Run("click " + Hall + "/btnReturn");
        Run("wait 0.5");
        FishStructs.Deposit3rdWealthRequest deposit = new FishStructs.Deposit3rdWealthRequest(ServerSaw(10332));
        Assert.Equal(4444u, deposit.uin);
        Assert.Equal(2500L, deposit.coin);
        Assert.Equal(new[] { "ReturnHallFromFish" }, sc.gameManager.calls);
        Assert.Equal(2500, s_server.State.FindUser(4444).HallCoin);
        Assert.Contains("goldLabel  UILabel=\"0\"", Run("show " + Hall));
    }

    // Job 9: Escape asks whether to quit; confirming quits, and the quit logs the user out.
    [Fact]
    public void EscapeAsksThenQuitsAndLogsOut()
    {
        if (RunElsewhere())
            return;
        LogIn("4545", string.Empty, "0");

        Run("key Escape");
        Assert.Contains(LanguageMgr.getValue(130001), WaitFor(Notify, LanguageMgr.getValue(130001), 2));
        Assert.False(EngineLoop.QuitRequested);

        Run("click " + Notify + "/BtnConfirm");
        Run("wait 0.5");
        Assert.True(EngineLoop.QuitRequested);
        Assert.Equal(4545u, new FishStructs.LogoutRequest(ServerSaw(10304)).uin);
    }
}
