extern alias server;
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using FishStructs;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// Jobs 10 to 22 of the survey, in the fishing room, run from the start as a person runs them, and
// the rules they rest on.
public class RoomJobsTests : ProgramTest
{
    const string Rooms = "GameManager/UIRoot/UI_Hall/SubWindow/NormalRoomPanel/Grid";
    const string Game = "GameManager/UIRoot/UI_Game";
    const string Common = "GameManager/UIRoot/UI_Common";
    // The seats on the screen, in the server's order (GameWindow.GetPlayerSeat).
    static readonly string[] Seats = {
        Game + "/widgetTopLeft", Game + "/widgetTopRight", Game + "/widgetButtomRight", Game + "/widgetButtomLeft" };

    // Job 10: a room chosen from the list seats the player at the first free seat, beside the one
    // already there, with the coins as bullets and the room's first gun; the other hears of it.
    [Fact]
    public void EntersTheChosenRoomBesideThePlayerAlreadyThere()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5101).Coin = 3000;
        using (Peer peer = new Peer(5100, 101))
        {
            string seat = EnterRoom("5101", 0, 1);
            Assert.Contains("BulletLabel  UILabel=\"3000\"", seat);
            Assert.Contains("GunLevelLabel  UILabel=\"1\"", seat);
            Assert.DoesNotContain("resultConfirm", Run("show " + Game));
            Assert.Contains("NameLabel  UILabel=\"Player5100\"", Run("show " + Seats[0]));
            Assert.Equal(101u, new IntoGameRequest(ServerSaw(10002)).room_id);
            lock (s_server.State)
            {
                Assert.Equal(new uint[] { 5100, 5101, 0, 0 }, s_server.State.FindRoom(101).Seats);
            }
            PlayerJoinRespone join = new PlayerJoinRespone(peer.WaitFor(110006));
            Assert.Equal(5101u, join.uin);
            Assert.Equal(2u, join.seatid);
        }
    }

    // The entry rules: a VIP room asks for its level, a room for its minimum coins, and a room
    // whose four seats are taken has none left; each refusal says why and seats no one.
    [Fact]
    public void RefusesEntryBelowTheVipLevelOrTheMinimumCoinsOrWhenFull()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5111).Coin = 150000;
        List<Peer> peers = new List<Peer>();
        try
        {
            for (uint uin = 5112; uin < 5116; uin++)
                peers.Add(new Peer(uin, 101));
            LogIn("5111", string.Empty, "0");
            WaitFor(Rooms, "Room2", 5);

            Run("click " + Rooms + "/Room2");
            string vip = LanguageMgr.getValue(150117) + "1" + LanguageMgr.getValue(150118);
            Assert.Contains(vip, WaitFor(Notify, vip, 5));
            Run("click " + Notify + "/BtnCancel");

            Run("click " + Rooms + "/Room1");
            string coins = LanguageMgr.getValue(150116) + "200000" + LanguageMgr.getValue(150115);
            Assert.Contains(coins, WaitFor(Notify, coins, 5));
            Run("click " + Notify + "/BtnCancel");

            Run("click " + Rooms + "/Room0");
            Assert.Contains(LanguageMgr.getValue(130367), WaitFor(Notify, LanguageMgr.getValue(130367), 5));
            lock (s_server.State)
            {
                Assert.Equal(0u, s_server.State.FindUser(5111).RoomId);
                Assert.DoesNotContain(5111u, s_server.State.FindRoom(101).Seats);
            }
        }
        finally
        {
            peers.ForEach(p => p.Dispose());
        }
    }

    // Job 11: back in front, the app asks for the scene again and the fish stand where the
    // server's clock says; meanwhile the heartbeat is echoed, so no delay notice shows, though the
    // room was entered later than the heartbeat's limit after the start.
    [Fact]
    public void ResyncsTheSceneWhenBackInFrontAndKeepsTheHeartbeat()
    {
        if (RunElsewhere())
            return;
        LogIn("5102", string.Empty, "0");
        Run("wait 19");
        EnterRoom("5102", 0, 0, false);
        Assert.DoesNotContain("fish_104", Run("show " + Fish));
        // While the app was away the room's clock ran on to the shoal of fish 104 (delay 30 s).
        lock (s_server.State)
        {
            GameServer.Room room = s_server.State.FindRoom(101);
            room.SceneStart = DateTime.Now.AddSeconds(-31);
        }

        Run("background 1");
        SyncSceneRequest sync = new SyncSceneRequest(ServerSaw(10334));
        Assert.Equal(101u, sync.roomId);
        Assert.Equal(0u, sync.tableId);
        Assert.Contains("fish_104(Clone)", WaitFor(Fish, "fish_104", 3));

        List<long> echoes = new List<long>();
        MessageManager.register(110098, (id, frame) => echoes.Add(new ClientHeartbeatRespone(frame).time));
        int beats = ServerCount(10098);
        Run("wait 1.5");
        long sent;
        lock (s_server.State)
        {
            sent = new ClientHeartbeatRequest(s_server.State.Requests.FindAll(r => r.Id == 10098)[beats].Frame).time;
        }
        Assert.Contains(sent, echoes);
        Assert.DoesNotContain(LanguageMgr.getValue(130384), Run("show " + Notify));
    }

    // Job 12: a touch fires toward it, and so does the joystick toward its push; the server
    // shows the shot to the other seats only, so the shooter pays once.
    [Fact]
    public void FiresTowardTheTouchAndTheJoystickAndOnlyOthersSeeTheShot()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5103).Coin = 500;
        s_server.State.Luck = new FixedLuck(0.99);
        using (Peer peer = new Peer(5104, 101))
        {
            EnterRoom("5103", 0, 1);
            Run("touch 900 500");
            Run("wait 0.3");
            ShootRequest shot = new ShootRequest(ServerSaw(10009));
            AssertToward(shot, 900 - 640, 500 - 360);
            ShootRespone seen = new ShootRespone(peer.WaitFor(110009));
            Assert.Equal(5103u, seen.uin);
            Assert.Equal(shot.x, seen.x);
            Assert.Equal(shot.y, seen.y);
            Assert.Contains("BulletLabel  UILabel=\"499\"", Run("show " + Seats[1]));

            // The joystick is turned on in the settings; it stands at the screen's middle.
            Run("click " + Game + "/ButtonShow/btnSet");
            Run("click " + Common + "/SetWindow/rockerState");
            Run("click " + Common + "/SetWindow/widgetButtonSubmit");
            Run("touch 700 400");
            Run("wait 0.3");
            AssertToward(new ShootRequest(ServerSaw(10009)), 700 - 640, 400 - 360);
            Assert.Equal(2, peer.Count(110009));
            Assert.Contains("BulletLabel  UILabel=\"498\"", Run("show " + Seats[1]));
            lock (s_server.State)
            {
                Assert.Equal(498, s_server.State.FindUser(5103).Coin);
            }
        }
    }

    // Job 13: the fire button keeps shooting at the gun's rate until it is pressed again.
    [Fact]
    public void AutoFireShootsUntilStopped()
    {
        if (RunElsewhere())
            return;
        EnterRoom("5105", 0, 0);
        Run("click " + Game + "/AutofireController");
        Assert.Contains("FireSprite", Run("show " + Game + "/AutofireController"));
        Run("wait 1.2");
        Run("click " + Game + "/AutofireController");
        Assert.Contains("IdleSprite", Run("show " + Game + "/AutofireController"));
        int shots = ServerCount(10009);
        // Gun 1 fires every 250 ms (tDictGun Gun_Speed).
        Assert.InRange(shots, 3, 6);
        Run("wait 0.6");
        Assert.Equal(shots, ServerCount(10009));
    }

    // Job 14: when a fish swims out of view, the seat locks onto a fish in view worth 30 or more.
    [Fact]
    public void LocksAFishInViewWhenOneSwimsOut()
    {
        if (RunElsewhere())
            return;
        StartServer();
        // 19 s into the scene: the first shoal is about to leave, fish 105 (worth 40) is in view.
        lock (s_server.State)
        {
            s_server.State.FindRoom(101).SceneStart = DateTime.Now.AddSeconds(-19);
        }
        EnterRoom("5106", 0, 0);
        int locked = 8 << 20 | 6 << 8;
        for (int i = 0; i < 16 && !IsLocked(locked); i++)
            Run("wait 0.25");
        Assert.True(IsLocked(locked));
        Assert.Contains("fish_105(Clone)", Run("show " + Fish));
    }

    // Job 15: the seat's buttons step the gun through the room's list and the bullet buttons
    // put the room's PUT_SCORE_MIN on the table or take it off.
    [Fact]
    public void ChangesTheGunAndAddsOrReducesBullets()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5107).Coin = 1000;
        EnterRoom("5107", 0, 0);
        Run("click " + Seats[0] + "/GunChangeButton/Add");
        Assert.Contains("GunLevelLabel  UILabel=\"10\"", WaitFor(Seats[0], "\"10\"", 3));
        Assert.Equal(2, new ChangeGunRequest(ServerSaw(10008)).id);
        Run("click " + Seats[0] + "/GunChangeButton/Sub");
        Assert.Contains("GunLevelLabel  UILabel=\"1\"", WaitFor(Seats[0], "GunLevelLabel  UILabel=\"1\"", 3));

        Run("click " + Game + "/btnReduce");
        Assert.Contains("BulletLabel  UILabel=\"900\"", WaitFor(Seats[0], "\"900\"", 3));
        Run("click " + Game + "/btnAdd");
        Assert.Contains("BulletLabel  UILabel=\"1000\"", WaitFor(Seats[0], "\"1000\"", 3));
        lock (s_server.State)
        {
            Assert.Equal(1u, s_server.State.FindUser(5107).GunId);
            Assert.Equal(1000, s_server.State.FindUser(5107).Bullet);
        }
    }

    // Job 16: a bullet reaches a fish, its net reports it, and the catch pays the fish's worth
    // times the gun level into the seat. The fish is the bomb fish, whose catch takes every fish
    // on the screen with it: they leave the screen, and the catch pays their worth.
    [Fact]
    public void CatchesAFishAndGetsItsCoins()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5108).Coin = 1000;
        s_server.State.Luck = new FixedLuck(0);
        // 56 s into the scene the bomb fish 110 (tDictFish Type 4) swims left of the gun, with fish
        // 102, and fish 104 swims right of it.
        lock (s_server.State)
        {
            s_server.State.FindRoom(101).SceneStart = DateTime.Now.AddSeconds(-56);
        }
        EnterRoom("5108", 0, 0);
        // The fish on the screen, by the client's map of the scene.
        List<int> swimming = new List<int>();
        foreach (KeyValuePair<int, FishObject> fish in Spawner.instance._mapFish)
        {
            if (fish.Value.Created)
                swimming.Add(fish.Key);
        }
        Assert.True(ShootUntil("fish_110", () => s_catches.Count > 0));

        HitFishRespone catch0 = s_catches[0];
        Assert.Equal(1, Caught(110));
        Assert.Equal(swimming.Count, catch0.fishdata.Count);
        foreach (FishHitData fish in catch0.fishdata)
            Assert.Contains((int)fish.fishid, swimming);
        Run("wait 0.25");
        foreach (int id in swimming)
            Assert.DoesNotContain(id, Spawner.instance._mapFish.Keys);
        Assert.Equal(Worth(catch0), catch0.score);
        long coins = Settled(0, 1000);
        lock (s_server.State)
        {
            Assert.Equal(coins, s_server.State.FindUser(5108).Coin);
        }
    }

    // Job 17: catching a boss fish brings the double-power cannon: the gun counts its seconds
    // down, catches pay twice, and the server's end puts the gun back.
    [Fact]
    public void DoublePowerCannonComesWithABossAndEnds()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5109).Coin = 1000;
        s_server.State.Luck = new FixedLuck(0);
        // 12 s into the scene fish 105 (a boss, tDictFish Type 2) swims in view.
        lock (s_server.State)
        {
            s_server.State.FindRoom(101).SceneStart = DateTime.Now.AddSeconds(-12);
        }
        EnterRoom("5109", 0, 0);
        Gun gun = FireMgr.Instance.GetGun(0).GetComponent<Gun>();
        Assert.True(ShootUntil("fish_105", () => gun.IsDouble));
        Assert.Contains("countNumber", Run("show GameScene/Guns/Gun0/GunControl"));

        // The boss's own catch paid once; the next one pays twice.
        int paid = s_catches.Count;
        Assert.True(ShootUntil("fish_10", () => s_catches.Count > paid));
        Assert.Equal(Worth(s_catches[paid]) * 2, s_catches[paid].score);
        lock (s_server.State)
        {
            s_server.State.FindUser(5109).DoubleUntil = DateTime.Now;
        }
        for (int i = 0; i < 12 && gun.IsDouble; i++)
            Run("wait 0.25");
        Assert.False(gun.IsDouble);
        Assert.DoesNotContain("countNumber", Run("show GameScene/Guns/Gun0/GunControl"));
    }

    // Job 18: a free seat's button moves the player there; the others see the move.
    [Fact]
    public void ChangesSeat()
    {
        if (RunElsewhere())
            return;
        using (Peer peer = new Peer(5120, 101))
        {
            EnterRoom("5110", 0, 1);
            string buttons = Run("show " + Game + "/SeatController");
            Assert.DoesNotContain("BtnJoin0", buttons);
            Assert.DoesNotContain("BtnJoin1", buttons);
            Run("click " + Game + "/SeatController/BtnJoin3");
            Assert.Contains("NameLabel  UILabel=\"Player5110\"", WaitFor(Seats[3], "Player5110", 3));
            Assert.Equal(4, new ChangeSeatRequest(ServerSaw(10333)).seatId);
            Assert.DoesNotContain("Player5110", Run("show " + Seats[1]));
            lock (s_server.State)
            {
                Assert.Equal(new uint[] { 5120, 0, 0, 5110 }, s_server.State.FindRoom(101).Seats);
            }
            Assert.Equal(5110u, new OutGameRespone(peer.WaitFor(110003)).uin);
            Assert.Equal(4u, new PlayerJoinRespone(peer.WaitFor(110006, 2)).seatid);
        }
    }

    // Job 19: out of bullets, the game offers the day's relief; back in the hall the relief is
    // taken and the coins are there.
    [Fact]
    public void OutOfCoinsTakesTheRelief()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5121).Coin = 100;
        s_server.State.Luck = new FixedLuck(0.99);
        EnterRoom("5121", 0, 0);
        Run("touch 640 700");
        Run("wait 0.3");
        Run("click " + Game + "/btnReduce");
        WaitFor(Seats[0], "BulletLabel  UILabel=\"0\"", 3);
        Run("touch 640 700");
        string lack = Common + "/LackOfCoin/Window";
        string left = string.Format(LanguageMgr.getValue(150266), 3);
        Assert.Contains(left, WaitFor(lack, left, 3));
        Assert.Equal(5121u, new AccountALMSInfoRequest(ServerSaw(10041)).uin);

        Run("click " + lack + "/BtnConfirm");
        string donate = Common + "/DonateWindow/Window";
        string gift = LanguageMgr.getValue(130004) + "1000" + LanguageMgr.getValue(130005);
        Assert.Contains(gift, WaitFor(donate, gift, 5));
        Run("click " + donate + "/BtnReceive");
        Assert.Contains("goldLabel  UILabel=\"1099\"", WaitFor(Hall, "1099", 3));
        lock (s_server.State)
        {
            Assert.Equal(1099, s_server.State.FindUser(5121).Coin);
        }
    }

    // Job 20: time in rooms earns the online gifts in turn; a gift that is due is taken from its
    // cell, and the next one counts down.
    [Fact]
    public void TakesTheOnlineGiftThatIsDue()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5122).Coin = 1000;
        EnterRoom("5122", 0, 0);
        lock (s_server.State)
        {
            s_server.State.FindUser(5122).RoomSeconds = 300;
        }
        Run("click " + Game + "/btnOnlineGift");
        string cell = Common + "/OnlineGiftPanel/gride/gift0";
        Assert.Contains("AcceptButton", WaitFor(cell, "AcceptButton", 3));
        Assert.DoesNotContain("giftCell", Run("show " + Common + "/OnlineGiftPanel"));
        Run("click " + cell + "/AcceptButton");
        // Gift 201 gives reward 31: 500 coins.
        Assert.Contains("BulletLabel  UILabel=\"1500\"", WaitFor(Seats[0], "\"1500\"", 3));
        Assert.Equal(201u, new GetOnLineGiftRequest(ServerSaw(10015)).id);
        string status = WaitFor(Game + "/onlineGiftStatusLabel2", "00:", 3);
        Assert.Matches("onlineGiftStatusLabel2  UILabel=\"00:0[45]:", status);
        lock (s_server.State)
        {
            Assert.Equal(1, s_server.State.FindUser(5122).OnlineGifts);
            Assert.Equal(1500, s_server.State.FindUser(5122).Coin);
        }
    }

    // Job 21: the leave button, confirmed, returns to the room list; sitting idle for a minute
    // brings the count-down, and at its end the game leaves the room by itself.
    [Fact]
    public void LeavesByTheButtonAndWhenIdle()
    {
        if (RunElsewhere())
            return;
        EnterRoom("5123", 0, 0);
        Run("click " + Game + "/widgetButtonLeave");
        Assert.Contains(LanguageMgr.getValue(130037), WaitFor(Notify, LanguageMgr.getValue(130037), 3));
        Run("click " + Notify + "/BtnConfirm");
        Assert.True(Left());
        Assert.Contains("Room0", Run("show " + Rooms));
        Assert.Equal(5123u, new OutGameRequest(ServerSaw(10003)).uin);
        lock (s_server.State)
        {
            Assert.Equal(0u, s_server.State.FindUser(5123).RoomId);
        }

        EnterRoom("5123", 0, 0, false);
        int leaves = ServerCount(10003);
        EngineLoop.RunFor(62, 0.1f);
        string countdown = Run("show " + Game + "/windowCountDown");
        Assert.Contains(LanguageMgr.getValue(130023), countdown);
        Assert.Equal(leaves, ServerCount(10003));
        EngineLoop.RunFor(60, 0.1f);
        Assert.True(Left());
        Assert.Equal(leaves + 1, ServerCount(10003));
    }

    // Job 22: someone taking a seat in a challenge room invites the players fishing elsewhere; the
    // invite's popup, closed until then, opens, and its enter button shows the challenge room with
    // its fee and sign-up.
    [Fact]
    public void OpensTheChallengeInvite()
    {
        if (RunElsewhere())
            return;
        EnterRoom("5124", 0, 0);
        Assert.DoesNotContain("btnEnter", Run("show " + Common + "/GameNotify"));
        using (Peer peer = new Peer(5125, 201))
        {
            string grid = Common + "/GameNotify/grid";
            string invite = WaitFor(grid, "TimeLabel", 3);
            Match cell = Regex.Match(invite, @"\n  (\S+)");
            Assert.True(cell.Success, invite);
            Run("click " + grid + "/" + cell.Groups[1].Value);
            Assert.Contains("Player5125 > PvP Arena", WaitFor(Common + "/GameNotify", "PvP Arena", 3));

            Run("click " + Common + "/GameNotify/window/btnEnter");
            Assert.Equal(201u, new DesignRoomInfoRequest(ServerSaw(10033)).room_id);
            string info = WaitFor("GameManager/UIRoot/UI_Hall/RoomInfoWin", "PvP Arena", 3);
            Assert.Contains("roomNameLabel  UILabel=\"PvP Arena\"", info);
            Assert.Contains("goldLabel  UILabel=\"1000\"", info);
            Assert.Contains("Label  UILabel=\"" + LanguageMgr.getValue(130118) + "\"", info);
        }
    }

    // The bullet cap: with 50 bullets in flight and no fish to stop them, the next shot is refused
    // with a notice and never reaches the server.
    [Fact]
    public void RefusesTheShotPastFiftyBulletsInFlight()
    {
        if (RunElsewhere())
            return;
        StartServer();
        // 106 s into the scene every shoal has swum through; the scene ends at 120 s.
        lock (s_server.State)
        {
            s_server.State.FindRoom(101).SceneStart = DateTime.Now.AddSeconds(-106);
        }
        EnterRoom("5126", 0, 0);
        Assert.DoesNotContain("fish_", Run("show " + Fish));
        for (int i = 0; i < 51; i++)
        {
            Run("touch 900 600");
            EngineLoop.Step(0.3f);
            EngineLoop.Step(0.01f);
        }
        Assert.Contains(LanguageMgr.getValue(130217), WaitFor(Notify, LanguageMgr.getValue(130217), 1));
        Run("wait 0.5");
        Assert.Equal(50, ServerCount(10009));
        Assert.Equal(50, Singleton<SceneManager>.instance.bulletCount);
    }

    // The room's clock: when the scene has run its time the players see the next one from its
    // start, its first shoal coming in after its delay.
    [Fact]
    public void RunsTheNextSceneFromItsStartWhenTheSceneEnds()
    {
        if (RunElsewhere())
            return;
        StartServer();
        // Late in the scene: every shoal has swum through.
        lock (s_server.State)
        {
            s_server.State.FindRoom(101).SceneStart = DateTime.Now.AddSeconds(-106);
        }
        EnterRoom("5127", 0, 0);
        Assert.DoesNotContain("fish_", Run("show " + Fish));
        lock (s_server.State)
        {
            s_server.State.FindRoom(101).SceneStart = DateTime.Now.AddSeconds(-119.5);
        }
        Assert.Contains("fish_101(Clone)", WaitFor(Fish, "fish_101", 6));
        lock (s_server.State)
        {
            Assert.InRange((DateTime.Now - s_server.State.FindRoom(101).SceneStart).TotalSeconds, 1, 5);
        }
    }

    // The catch rules, on the wire: a fish is caught with the chance 1 / BaseScore and pays
    // BaseScore times the gun level, the net's catches summed; a dead fish or one not in the scene
    // pays nothing.
    [Fact]
    public void CatchPaysTheSumOfTheFishCaughtOnce()
    {
        StartServerOnly();
        uint small = 1 << 20 | 1 << 8;  // fish 101, worth 2
        uint big = 1 << 20 | 2 << 8;    // fish 102, worth 5
        try
        {
            using (Peer peer = new Peer(5130, 101, s_own))
            {
                ChangeGunRequest gun = new ChangeGunRequest();
                gun.uin = 5130;
                gun.id = 2;
                peer.Send(gun);
                peer.WaitFor(110007);
                long coins;
                lock (s_own.State)
                {
                    coins = s_own.State.FindUser(5130).Coin;
                    // 0.3 × 2 < 1 catches the small fish; 0.3 × 5 misses the big one.
                    s_own.State.Luck = new FixedLuck(0.3);
                }
                peer.Send(Hit(5130, small, big, 0x7FF00000));
                HitFishRespone caught = new HitFishRespone(peer.WaitFor(110005));
                Assert.Equal(20u, caught.score);
                Assert.Single(caught.fishdata);
                Assert.Equal(small, caught.fishdata[0].fishid);

                lock (s_own.State)
                {
                    s_own.State.Luck = new FixedLuck(0.1);
                }
                peer.Send(Hit(5130, small, big));
                peer.WaitFor(110005, 2);
                caught = new HitFishRespone(peer.Last(110005));
                Assert.Equal(50u, caught.score);
                Assert.Equal(new[] { big }, caught.fishdata.ConvertAll(f => f.fishid));
                peer.Send(Hit(5130, small, big));
                Thread.Sleep(300);
                Assert.Equal(2, peer.Count(110005));
                lock (s_own.State)
                {
                    Assert.Equal(coins + 70, s_own.State.FindUser(5130).Coin);
                }
            }
        }
        finally
        {
            s_own.Stop();
        }
    }

    static GameServer.Server s_own;

    // The server stand-in alone, for the tests on the wire.
    static void StartServerOnly()
    {
        s_own = new GameServer.Server(0, 0);
        s_own.Start();
    }

    static HitFishRequest Hit(uint uin, params uint[] fish)
    {
        HitFishRequest hit = new HitFishRequest();
        hit.uin = uin;
        hit.order = 1;
        foreach (uint id in fish)
            hit.fishdata.Add(new FishStructs.FishData { fishid = id });
        return hit;
    }

    // Logs in, chooses the room tile and waits until the player sits at the seat.
    static string EnterRoom(string uid, int tile, int seat, bool logIn = true)
    {
        if (logIn)
        {
            LogIn(uid, string.Empty, "0");
            MessageManager.register(110005, (id, frame) => s_catches.Add(new HitFishRespone(frame)));
        }
        WaitFor(Rooms, "Room" + tile, 5);
        Run("click " + Rooms + "/Room" + tile);
        // The game window shows once the entry is done; until then its seats keep what they had.
        WaitFor(Game, "Player" + uid, 5);
        // The gun takes its first shot a gun's interval after the window opens.
        Run("wait 0.5");
        string screen = Run("show " + Seats[seat]);
        Assert.Contains("NameLabel  UILabel=\"Player" + uid + "\"", screen);
        return screen;
    }

    // The shot's aim, a point on the screen in 1/10000ths, lies from the gun (the middle of the
    // screen) the way of (dx, dy).
    static void AssertToward(ShootRequest shot, float dx, float dy)
    {
        float ax = shot.x / 10000f * Screen.width - Screen.width / 2f;
        float ay = shot.y / 10000f * Screen.height - Screen.height / 2f;
        float len = (float)Math.Sqrt(dx * dx + dy * dy);
        float alen = (float)Math.Sqrt(ax * ax + ay * ay);
        Assert.InRange((ax * dx + ay * dy) / (len * alen), 0.999f, 1.001f);
    }

    // What a catch's fish are worth at gun 1: tDictFish BaseScore, by the packed id's formation.
    static uint Worth(HitFishRespone caught)
    {
        uint worth = 0;
        foreach (FishHitData fish in caught.fishdata)
        {
            FormationData row = DataManager.instance.getFormationFish((int)(fish.fishid >> 8 & 0xFFF), (int)(fish.fishid & 0xFF));
            worth += (uint)DataManager.instance.getFish(row.fishTypeID).score;
        }
        return worth;
    }

    // The seat's bullets once every shot and catch is in: the coins less a bullet a shot at gun
    // 1, plus what the catches paid.
    static long Settled(int seat, long coins)
    {
        long expected = 0;
        for (int i = 0; i < 16; i++)
        {
            expected = coins - ServerCount(10009);
            foreach (HitFishRespone caught in s_catches.ToArray())
                expected += caught.score;
            if (Run("show " + Seats[seat]).Contains("BulletLabel  UILabel=\"" + expected + "\""))
                return expected;
            Run("wait 0.25");
        }
        Assert.Contains("BulletLabel  UILabel=\"" + expected + "\"", Run("show " + Seats[seat]));
        return expected;
    }

    static int ServerCount(uint id)
    {
        lock (s_server.State)
        {
            return s_server.State.Requests.FindAll(r => r.Id == id).Count;
        }
    }

    static bool IsLocked(int id)
    {
        FishObject fish;
        return Spawner.instance._mapFish.TryGetValue(id, out fish) && fish.Lock;
    }
}
