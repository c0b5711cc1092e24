extern alias server;
using System;
using System.Threading;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// Jobs 37 to 43 of the survey (tasks, liveness, check-in, the seven-day, sharp-time and VIP
// ticket-fish gifts, event tasks), run from the start as a person runs them; the progress comes
// from fish caught in a room.
public class TaskJobsTests : ProgramTest
{
    const string Tasks = "GameManager/UIRoot/UI_Hall/SubWindow/TaskPanel";
    const string Daily = "GameManager/UIRoot/UI_Hall/DailyTaskPanel";
    const string CheckIn = "GameManager/UIRoot/UI_Hall/SubWindow/CheckInPanel/Window/CheckInSprite";
    const string Award = "GameManager/UIRoot/UI_Common/AwarPanel/Window";
    const string Gift = "GameManager/UIRoot/UI_Hall/SubWindow/GiftPanel";
    const string SharpTime = "GameManager/UIRoot/UI_Common/SharpTimeGiftPanel/Window/grid";
    const string VipNotice = "GameManager/UIRoot/UI_Common/VipNoticeWindow";
    const string Events = "GameManager/UIRoot/UI_Hall/ActivityPanel/eventTaskGrid";
    const string Rooms = "GameManager/UIRoot/UI_Hall/SubWindow/NormalRoomPanel/Grid";

    // The user the test sets up on the server before logging in.
    static GameServer.User NewUser(uint uin)
    {
        StartServer();
        return s_server.State.GetOrAddUser(uin);
    }

    // Enters the first room as soon as the login has settled, catches three clownfish (tDictFish
    // 101) and leaves again.
    static void CatchClownfish(string uid)
    {
        s_server.State.Luck = new FixedLuck(0);
        Run("click " + Rooms + "/Room0");
        Seated(uid);
        Assert.True(ShootUntil("fish_101", () => Caught(101) >= 3));
        LeaveRoom();
    }

    static long Coins(GameServer.User user)
    {
        lock (s_server.State)
        {
            return user.Coin;
        }
    }

    static int Saw(uint id)
    {
        lock (s_server.State)
        {
            return s_server.State.Requests.FindAll(r => r.Id == id).Count;
        }
    }

    // Job 37: the first daily task is accepted, cannot be finished before its fish are caught,
    // and once three clownfish are caught in its room its reward is paid and the next daily task
    // takes its place.
    [Fact]
    public void AcceptsATaskAndFinishesItOnceItsFishAreCaught()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = NewUser(3701);
        LogIn("3701", string.Empty, "0");
        WaitForRoomList();
        Assert.DoesNotContain("TaskTipPanel", Run("show GameManager/UIRoot/UI_Hall"));
        Run("click " + Hall + "/btnTask");
        string card = WaitFor(Tasks + "/TaskInfo1", "First catch(0/3)", 3);
        Assert.Contains("Label  UILabel=\"(0/3)\"", card);
        Run("click " + Tasks + "/TaskInfo1/TaskDetail/BtnAccept");
        Assert.Equal(1000u, new FishStructs.AcceptTaskRequest(ServerSaw(10058)).task_id);
        WaitFor(Tasks + "/TaskInfo1", "BtnFinish", 3);
        // Not caught yet: the finish button is off and takes no tap.
        Assert.StartsWith("locked", Run("click " + Tasks + "/TaskInfo1/TaskDetail/BtnFinish"));
        Run("click " + Tasks + "/BtnClose");

        CatchClownfish("3701");
        Run("click " + Hall + "/btnTask");
        WaitFor(Tasks + "/TaskInfo1", "(3/3)", 3);
        long coins = Coins(user);
        Run("click " + Tasks + "/TaskInfo1/TaskDetail/BtnFinish");
        card = WaitFor(Tasks + "/TaskInfo1", "Catch clownfish(1/3)", 3);
        Assert.Contains("BtnAccept", card);
        Assert.Equal(1000u, new FishStructs.CompleteTaskRequest(ServerSaw(10059)).task_id);
        Assert.Equal(coins + 500, Coins(user));
    }

    // Job 38: three clownfish caught finish a liveness task, whose points fill the bar; the
    // reached milestone pays its reward once, and one not reached sends nothing.
    [Fact]
    public void LivenessPointsPayTheReachedMilestoneOnce()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = NewUser(3801);
        LogIn("3801", string.Empty, "0");
        WaitForRoomList();
        CatchClownfish("3801");
        Run("click " + Hall + "/btnDailyTask");
        string panel = WaitFor(Daily, "curActiveLabel  UILabel=\"20\"", 3);
        Assert.Contains("taskProgressLabel  UILabel=\"" + LanguageMgr.getValue(150064) + "3/3\"", panel);
        Assert.Contains("slider  UISlider=\"0.2\"", panel);

        long coins = Coins(user);
        Run("click " + Daily + "/Window/Reward/Icon1/RewardSprite");
        Run("click " + Daily + "/Window/Reward/Icon0/RewardSprite");
        Assert.Contains("rewardGoldLabel  UILabel=\"500\"", WaitFor(Daily, "UILabel=\"500\"", 3));
        Assert.Equal(3101u, new FishStructs.GetLivenessGiftRequest(ServerSaw(10346)).task_id);
        Assert.Equal(coins + 500, Coins(user));

        Assert.StartsWith("locked", Run("click " + Daily + "/Window/Reward/Icon0/RewardSprite"));
        Assert.Equal(1, Saw(10346));
    }

    // Job 39: after the login's hop to the room list, the check-in button fills the panel; the
    // check-in pays the day's and the second day in a row's rewards, and cannot be done twice.
    [Fact]
    public void ChecksInOnceADayAfterTheLoginHopsToTheRoomList()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = NewUser(3901);
        user.SignInDays.Add(DateTime.Today.AddDays(-1));
        LogIn("3901", string.Empty, "0");
        WaitForRoomList();
        ServerSaw(10340);

        Run("click " + Hall + "/btnCheckIn");
        string panel = WaitFor(CheckIn, LanguageMgr.getValue(150054), 3);
        Assert.Contains("daysLabel  UILabel=\"1" + LanguageMgr.getValue(150056) + "\"", panel);
        Run("click " + CheckIn + "/CheckIn/Button");
        string award = WaitFor(Award, "Label_1", 3);
        Assert.Contains("Label_1  UILabel=\"1000\"", award);
        Assert.Contains("Label_2  UILabel=\"400\"", award);
        Assert.DoesNotContain("Label_3", award);
        Assert.Equal(GameServer.GameState.START_COINS + 1400, user.Coin);

        Run("click " + Award + "/BtnConfirm");
        Run("click " + CheckIn.Replace("/CheckInSprite", "/BtnClose"));
        Run("wait 1.5");
        Run("click " + Hall + "/btnCheckIn");
        panel = WaitFor(CheckIn, LanguageMgr.getValue(150055), 3);
        Assert.Contains("daysLabel  UILabel=\"2" + LanguageMgr.getValue(150056) + "\"", panel);
        Assert.StartsWith("locked", Run("click " + CheckIn + "/CheckIn/Button"));
        Assert.Equal(1, Saw(10341));
    }

    // Job 40: the hall's gift button shows the seven-day gift at the day after the last one taken;
    // taking it pays that day's item, and asking again the same day shows no gift.
    [Fact]
    public void TakesTheSevenDayGiftOfTheNextDayOnce()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = NewUser(4001);
        user.SevenGiftDays = 3;
        LogIn("4001", string.Empty, "0");
        WaitForRoomList();
        Run("click " + Hall + "/btnGift");
        string panel = WaitFor(Gift + "/Window/Day3", "numLabel  UILabel=\"10\"", 3);
        Assert.Contains("Day2\n      rewardSprite\n      lockSprite", Run("show " + Gift).Replace("\r", string.Empty));
        Assert.DoesNotContain("lockSprite", panel);

        Run("click " + Gift + "/Window/btnAccept");
        Assert.Contains(LanguageMgr.getValue(130162) + "10", WaitFor(Notify, LanguageMgr.getValue(130162), 3));
        ServerSaw(10013);
        Thread.Sleep(300);
        Assert.Equal(10, user.Ticket);
        Assert.Equal(4u, user.SevenGiftDays);
        Run("click " + Notify + "/BtnConfirm");
        Run("wait 3");
        Assert.Equal(string.Empty, Run("show " + Gift).Trim());

        Run("click " + Hall + "/btnGift");
        Run("wait 1");
        ServerSaw(10314);
        Run("wait 1.5");
        Assert.Equal(string.Empty, Run("show " + Gift).Trim());
        Assert.Equal(1, Saw(10013));
    }

    // Job 41: during a gift's hour its cell can be taken, once; the taken cell then only says
    // it is not yet time.
    [Fact]
    public void TakesTheSharpTimeGiftOfTheHourOnce()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = NewUser(4101);
        s_server.State.Clock = () => DateTime.Today.AddHours(18).AddMinutes(30);
        LogIn("4101", string.Empty, "0");
        WaitForRoomList();
        Run("click " + Hall + "/btnSharpTime");
        string cells = WaitFor(SharpTime + "/gift1", "AcceptButton", 3);
        Assert.Contains("GiftDesLabel  UILabel=\"18:00:00-19:00:00\"", cells);
        Assert.DoesNotContain("AcceptButton", Run("show " + SharpTime + "/gift0"));
        Assert.DoesNotContain("AcceptButton", Run("show " + SharpTime + "/gift2"));

        Run("click " + SharpTime + "/gift1/AcceptButton");
        Assert.Contains("AcceptedButton", Run("show " + SharpTime + "/gift1"));
        ServerSaw(10047);
        Thread.Sleep(300);
        Assert.Equal(GameServer.GameState.START_COINS + 1000, user.Coin);
        Assert.Equal(1, user.Ticket);
        Run("wait 0.5");
        Run("click " + Notify + "/BtnConfirm");

        Run("click " + SharpTime + "/gift1/AcceptedButton");
        Assert.Contains(LanguageMgr.getValue(130164), WaitFor(Notify, LanguageMgr.getValue(130164), 2));
        Assert.Equal(1, Saw(10047));
    }

    // Job 42: a user made VIP by a paid order catches fish; once today's seven-day gift is taken,
    // the gift button goes on to the VIP notice, which hands over a ticket for each 1000 coins
    // caught (tDictVip VIP_Fish_conversion and VIP_Conversion_lottery of VIP 1).
    [Fact]
    public void ShowsTheVipTicketFishNoticeWithTheTicketsHandedOver()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = NewUser(4201);
        s_server.State.Luck = new FixedLuck(0);
        LogIn("4201", string.Empty, "0");
        WaitForRoomList();
        Run("click " + Hall + "/btnFirstRecharge");
        Run("click GameManager/UIRoot/UI_Common/FirstChargePanel/Window/BtnComfirm");
        Run("click " + Notify + "/BtnConfirm");
        WaitFor(Notify, "支付取消", 3);
        Run("click " + Notify + "/BtnConfirm");
        lock (s_server.State)
        {
            s_server.MarkPaid(s_server.State.Orders[0].Id);
        }
        WaitFor(Notify, LanguageMgr.getValue(130360), 3);
        Run("click " + Notify + "/BtnConfirm");
        Assert.Equal(1u, user.Vip);

        Run("click " + Rooms + "/Room0");
        Seated("4201");
        // Gun 3, level 100.
        Run("click GameManager/UIRoot/UI_Game/widgetTopLeft/GunChangeButton/Add");
        Run("wait 0.3");
        Run("click GameManager/UIRoot/UI_Game/widgetTopLeft/GunChangeButton/Add");
        Assert.Contains("GunLevelLabel  UILabel=\"100\"", WaitFor("GameManager/UIRoot/UI_Game/widgetTopLeft", "GunLevelLabel  UILabel=\"100\"", 3));
        Assert.True(ShootUntil("fish_", () => CaughtCoins() >= 1000));
        LeaveRoom();
        long tickets = CaughtCoins() / 1000;

        Run("click " + Hall + "/btnGift");
        WaitFor(Gift + "/Window/Day0", "numLabel  UILabel=\"1000\"", 3);
        Run("click " + Gift + "/Window/btnAccept");
        WaitFor(Notify, LanguageMgr.getValue(130161), 3);
        Run("click " + Notify + "/BtnConfirm");
        // The gift panel closes by itself after the gift is taken.
        Run("wait 3");
        Run("click " + Hall + "/btnGift");
        string text = string.Format(LanguageMgr.getValue(140879), tickets);
        Assert.Contains("desLabel  UILabel=\"" + text + "\"", WaitFor(VipNotice, text, 3));
        Assert.Equal(0u, user.VipFishTickets);
        // The first charge brought 20 tickets.
        Assert.Equal(20 + tickets, user.Ticket);
    }

    // The rules under job 37: a challenge task runs out of time, and is then taken afresh.
    [Fact]
    public void AChallengeTaskRunsOutOfTimeAndIsTakenAfresh()
    {
        if (RunElsewhere())
            return;
        NewUser(3702);
        DateTime now = DateTime.Now;
        s_server.State.Clock = () => now;
        LogIn("3702", string.Empty, "0");
        WaitForRoomList();
        Run("click " + Hall + "/btnTask");
        WaitFor(Tasks + "/TaskInfo2", "Turtle hunt(1/2)", 3);
        Run("click " + Tasks + "/TaskInfo2/TaskDetail/BtnAccept");
        WaitFor(Tasks + "/TaskInfo2", "BtnFinish", 3);

        now = now.AddSeconds(601);
        Run("click " + Tasks + "/BtnClose");
        Run("wait 1");
        Run("click " + Hall + "/btnTask");
        string card = WaitFor(Tasks + "/TaskInfo2", LanguageMgr.getValue(130053), 3);
        Assert.Contains("BtnAccept", card);
        Run("click " + Tasks + "/TaskInfo2/TaskDetail/BtnAccept");
        Assert.Contains("BtnFinish", WaitFor(Tasks + "/TaskInfo2", "BtnFinish", 3));
        Assert.Equal(2, Saw(10058));
    }

    // The rules under job 39: a VIP's check-in is paid its percentage more, and the fifteenth
    // day in all pays the total reward while a day with no day before it pays no serial reward.
    [Fact]
    public void AVipCheckInOnTheFifteenthDayPaysTheTotalRewardWithTheVipPercentage()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = NewUser(3902);
        user.Vip = 1;
        for (int i = 0; i < 14; i++)
            user.SignInDays.Add(DateTime.Today.AddDays(-2 - 2 * i));
        LogIn("3902", string.Empty, "0");
        WaitForRoomList();
        Run("click " + Hall + "/btnCheckIn");
        WaitFor(CheckIn, LanguageMgr.getValue(150054), 3);
        Run("click " + CheckIn + "/CheckIn/Button");
        string award = WaitFor(Award, "Label_1", 3);
        Assert.Contains("Label_1  UILabel=\"1100\"", award);
        Assert.Contains("Label_3  UILabel=\"5500\"", award);
        Assert.DoesNotContain("Label_2", award);
        Assert.Equal(GameServer.GameState.START_COINS + 6600, user.Coin);
    }

    // The rules under job 41: between the gifts' hours the last one passed shows as taken and
    // none can be taken; before the first hour all show as passed.
    [Fact]
    public void BetweenTheHoursNoSharpTimeGiftCanBeTaken()
    {
        if (RunElsewhere())
            return;
        NewUser(4102);
        DateTime now = DateTime.Today.AddHours(14);
        s_server.State.Clock = () => now;
        LogIn("4102", string.Empty, "0");
        WaitForRoomList();
        Run("click " + Hall + "/btnSharpTime");
        WaitFor(SharpTime + "/gift0", LanguageMgr.getValue(130093), 3);
        string cells = Run("show " + SharpTime);
        Assert.DoesNotContain("AcceptButton", cells);
        Assert.DoesNotContain("AcceptedButton", Run("show " + SharpTime + "/gift1"));

        now = DateTime.Today.AddHours(9);
        Run("click " + SharpTime.Replace("/grid", "/BtnClose"));
        Run("wait 1.5");
        Run("click " + Hall + "/btnSharpTime");
        Run("wait 1");
        cells = Run("show " + SharpTime);
        Assert.Equal(3, cells.Split("AcceptedButton").Length - 1);
        Assert.DoesNotContain("AcceptButton", cells);
    }

    // Job 43: the activity window lists the event tasks with their progress from the catches; a
    // finished one's reward is paid once, however often it is tapped, and an unfinished one takes
    // no tap.
    [Fact]
    public void PaysAFinishedEventTaskOnce()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = NewUser(4301);
        LogIn("4301", string.Empty, "0");
        WaitForRoomList();
        CatchClownfish("4301");
        Run("click " + Hall + "/btnActivity");
        string events = WaitFor(Events, "3/50", 3);
        Assert.Contains("EventTaskContentLabel  UILabel=\"Catch 3 clownfish\"", events);
        Assert.Contains("ValueLabel  UILabel=\"3/3\"", events);
        Assert.Contains("RewardValueLabel  UILabel=\"300\"", events);
        Assert.False(ActivityPanel.instance.eventTaskGrid.transform.GetChild(1).Find("BtnAccept").GetComponent<Collider>().enabled);

        long coins = Coins(user);
        Run("click " + Events + "/eventTaskCell(Clone)/BtnAccept");
        Assert.Equal(3000u, new FishStructs.CompleteEventTaskRequest(ServerSaw(10086)).task_id);
        Run("wait 1");
        Run("click " + Events + "/eventTaskCell(Clone)/BtnAccept");
        Run("wait 1");
        Assert.Equal(coins + 300, Coins(user));
    }
}
