extern alias server;
using System;
using FishStructs;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// Jobs 33-36 of the survey (mail, friends, chat, share), run from the start as a person runs them.
// The other user of a social job is a raw client on the same server, speaking the game's messages.
public class SocialJobsTests : ProgramTest
{
    const string Ui = "GameManager/UIRoot/UI_Hall";
    const string Mail = Ui + "/SubWindow/MailPanel";
    const string Friends = Ui + "/SubWindow/FriendPanel";
    const string Chat = Ui + "/SubWindow/ChatPanel";
    const string World = Chat + "/WorldChatInfo";
    const string Private = Chat + "/PrivateChatInfo";
    const string SharePage = Ui + "/ActivityPanel/ShareSprite";
    const string Prompts = "GameManager/UIRoot/UI_Common/MessagePromt";

    // Job 33: the welcome mail is listed; reading it shows its coins, taking them adds them to the
    // gold, and the empty box says it is empty. A friend's gift then arrives by the new-mail push
    // while the box is closed, with its red dot.
    [Fact]
    public void ReadsTheWelcomeMailTakesItsCoinsAndGetsAFriendsGift()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(4601).Coin = 2500;
        logIn("4601");

        Run("click " + Hall + "/btnMail");
        string list = WaitFor(Mail + "/Window/MailListWin/Grid", "Welcome", 3);
        Assert.Contains("mail100001", list);
        Assert.Contains("SenderLabel  UILabel=\"System\"", list);

        Run("click " + Mail + "/Window/MailListWin/Grid/mail100001");
        string letter = WaitFor(Mail + "/mailInfoWin", "5000", 3);
        Assert.Contains(LanguageMgr.getValue(130038) + "Player4601:", letter);
        Assert.Contains("Label  UILabel=\"" + LanguageMgr.getValue(130041) + "\"", letter);

        Run("click " + Mail + "/mailInfoWin/btnSure");
        Assert.Contains("goldLabel  UILabel=\"7500\"", WaitFor(Hall, "7500", 3));
        string box = WaitFor(Mail, "nonMailNotify", 3);
        Assert.DoesNotContain("mail100001", box);
        Assert.DoesNotContain("mailPromt", Run("show " + Prompts));
        Assert.Equal(1u, new ReceiveMailRewardRequest(ServerSaw(10096)).mail_id);
        Run("click " + Mail + "/Window/BtnClose");
        Run("wait 1");

        using (Peer friend = new Peer(4602))
        {
            friend.Send(new AddFriendRequest { uin = 4602, f_type = 1, f_name = "Player4601" });
            friend.Next(110052);
            friend.Send(new GiveCoinRequest { uin = 4602, f_uin = 4601 });
            friend.Next(110054);
        }
        Assert.Contains("mailPromt", WaitFor(Prompts, "mailPromt", 3));
        Run("click " + Hall + "/btnMail");
        list = WaitFor(Mail + "/Window/MailListWin/Grid", "Player4602", 3);
        Assert.Contains("mail100002", list);
        Assert.DoesNotContain("nonMailNotify", Run("show " + Mail));
        Run("click " + Mail + "/Window/MailListWin/Grid/mail100002");
        WaitFor(Mail + "/mailInfoWin", "1000", 3);
        Run("click " + Mail + "/mailInfoWin/btnSure");
        Assert.Contains("goldLabel  UILabel=\"8500\"", WaitFor(Hall, "8500", 3));
    }

    // Job 33, the reader's rule: rewards fill the slots from the left in the order gold, ticket,
    // diamond, and a mail without one only has the OK button; taking them raises the balances.
    [Fact]
    public void MailRewardsFillTheSlotsInOrderAndAPlainMailHasNone()
    {
        if (RunElsewhere())
            return;
        StartServer();
        GameServer.User user = s_server.State.GetOrAddUser(4611);
        user.Mails.Clear();
        user.MailBodies.Clear();
        user.AddMail("Shop", "Tickets", "Your tickets", 0, 5, 2);
        user.AddMail("System", "Notice", "Maintenance tonight", 0, 0, 0);
        logIn("4611");
        Run("click " + Hall + "/btnMail");
        WaitFor(Mail + "/Window/MailListWin/Grid", "Tickets", 3);

        Run("click " + Mail + "/Window/MailListWin/Grid/mail100002");
        string letter = WaitFor(Mail + "/mailInfoWin", "Your tickets", 3);
        Assert.Contains("Reward1\n    Label  UILabel=\"5\"", letter);
        Assert.Contains("Reward2\n    Label  UILabel=\"2\"", letter);
        Assert.DoesNotContain("Reward3", letter);
        Run("click " + Mail + "/mailInfoWin/btnSure");
        string hall = WaitFor(Hall, "ticketLabel  UILabel=\"5\"", 3);
        Assert.Contains("moneyLabel  UILabel=\"2\"", hall);

        Run("click " + Mail + "/Window/MailListWin/Grid/mail100003");
        letter = WaitFor(Mail + "/mailInfoWin", "Maintenance tonight", 3);
        Assert.Contains("Label  UILabel=\"" + LanguageMgr.getValue(130042) + "\"", letter);
        Assert.DoesNotContain("Reward", letter);
    }

    // Job 34: the add window opens from its button; adding yourself changes nothing; another user's
    // name becomes a friend, a gift takes the coins and reaches the friend as a mail, and a
    // confirmed delete empties the list again.
    [Fact]
    public void AddsAFriendByNameGivesCoinsAndDeletesTheFriend()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(4701).Coin = 2500;
        s_server.State.GetOrAddUser(4702);
        logIn("4701");
        Run("click " + Hall + "/widgetButtonFriend");
        Assert.DoesNotContain("AddFriendPanel", WaitFor(Friends, "BtnAddFriend", 2));

        addFriend("Player4701");
        Assert.Equal("Player4701", new AddFriendRequest(ServerSaw(10052)).f_name);
        Run("wait 0.5");
        Assert.Contains("FriendNumLabel  UILabel=\"(0/50)\"", Run("show " + Friends));

        addFriend("Player4702");
        string panel = WaitFor(Friends, "Player4702", 3);
        Assert.Contains("FriendNumLabel  UILabel=\"(1/50)\"", panel);

        Run("click " + Friends + "/_friendListGrid/FriendListCell0/BtnGive");
        Assert.Contains("goldLabel  UILabel=\"1500\"", WaitFor(Hall, "1500", 3));
        Assert.Contains(LanguageMgr.getValue(130156), Run("show " + Friends + "/_friendListGrid/FriendListCell0/BtnGive"));
        lock (s_server.State)
        {
            GameServer.User friend = s_server.State.FindUser(4702);
            Assert.Equal("Player4701", friend.Mails[0].sender_name);
            Assert.Equal(GameServer.GameState.GIFT_COINS, friend.MailBodies[friend.Mails[0].mail_id].Coin);
        }

        Run("click " + Friends + "/_friendListGrid/FriendListCell0/BtnDelete");
        Assert.Contains(LanguageMgr.getValue(130158), WaitFor(Notify, LanguageMgr.getValue(130158), 2));
        Run("click " + Notify + "/BtnConfirm");
        Assert.Contains("FriendNumLabel  UILabel=\"(0/50)\"", WaitFor(Friends, "(0/50)", 3));
        Assert.Equal(4702u, new DeleteFriendRequest(ServerSaw(10053)).f_uin);
    }

    // Job 34's rule: the count holds friends and blacklisted names together, out of 50, and a full
    // list takes no one more until an entry goes.
    [Fact]
    public void TheFriendCountHoldsTheBlacklistAndAFullListTakesNoMore()
    {
        if (RunElsewhere())
            return;
        StartServer();
        GameServer.User user = s_server.State.GetOrAddUser(4711);
        for (uint i = 0; i < 49; i++)
            user.Friends.Add(new server::FishStructs.FriendInfo { f_type = 1, f_uin = 9000 + i, f_name = "Friend" + i });
        user.Friends.Add(new server::FishStructs.FriendInfo { f_type = 2, f_uin = 4712, f_name = "Player4712" });
        s_server.State.GetOrAddUser(4713);
        logIn("4711");
        Run("click " + Hall + "/widgetButtonFriend");
        string panel = WaitFor(Friends, "(50/50)", 3);
        Assert.Contains("BlackListCell49\n      NameLabel  UILabel=\"Player4712\"", panel);

        addFriend("Player4713");
        ServerSaw(10052);
        Run("wait 0.5");
        panel = Run("show " + Friends);
        Assert.Contains("(50/50)", panel);
        Assert.DoesNotContain("Player4713", panel);

        Run("click " + Friends + "/_blackListGrid/BlackListCell49/BtnDelete");
        Assert.Contains(LanguageMgr.getValue(130159), WaitFor(Notify, LanguageMgr.getValue(130159), 2));
        Run("click " + Notify + "/BtnConfirm");
        WaitFor(Friends, "(49/50)", 3);
        addFriend("Player4713");
        panel = WaitFor(Friends, "Player4713", 3);
        Assert.Contains("(50/50)", panel);
    }

    // Job 35: the chat opens on its world page; an empty line is refused; a world message reaches
    // the other user and theirs shows here, one free message spent; a private message comes in, its
    // tab shows it, and the answer goes back to its sender only.
    [Fact]
    public void WorldAndPrivateMessagesReachTheOtherUser()
    {
        if (RunElsewhere())
            return;
        logIn("4801");
        using (Peer other = new Peer(4802))
        {
            Run("click " + Hall + "/btnChat");
            Assert.Contains(LanguageMgr.getValue(130147) + "5)", WaitFor(World + "/FreeNum", "5)", 3));
            Assert.DoesNotContain("PrivateChatInfo", Run("show " + Chat));

            Run("click " + World + "/BtnSend");
            Assert.Contains(LanguageMgr.getValue(130144), WaitFor(Notify, LanguageMgr.getValue(130144), 2));
            Run("click " + Notify + "/BtnConfirm");

            Run("type " + World + "/Input hello all");
            Run("click " + World + "/BtnSend");
            SendMsgToClientRespone heard = new SendMsgToClientRespone(other.Next(110022));
            Assert.Equal("Player4801", heard.name);
            Assert.Equal("hello all", heard.data);
            Assert.Contains(LanguageMgr.getValue(130147) + "4)", WaitFor(World + "/FreeNum", "4)", 3));

            other.Send(new SendPublicMsgRequest { uin = 4802, data = "hi there" });
            string said = LanguageMgr.getValue(130143) + LanguageMgr.getValue(130136);
            string grid = WaitFor(World + "/grid", "hi there", 3);
            Assert.Contains("0  UILabel=\"Player4802" + said + "hi there[-]\"", grid);
            Assert.Contains("1  UILabel=\"Player4801" + said + "hello all[-]\"", grid);

            other.Send(new SendMsgRequest { send_name = "Player4802", recv_name = "Player4801", data = "psst" });
            Assert.Equal(1u, new SendMsgRespone(other.Next(110017)).flag);
            Run("click " + Chat + "/privateToggle");
            Assert.Contains("Player4802" + LanguageMgr.getValue(130261), WaitFor(Private + "/grid", "psst", 3));
            Assert.DoesNotContain("WorldChatInfo", Run("show " + Chat));

            Run("click " + Private + "/BtnChooseUser");
            Run("click " + Private + "/friendListWin/friendListGrid/Player4802");
            Run("type " + Private + "/Input psst back");
            Run("click " + Private + "/BtnSend");
            RecvMsgRespone answer = new RecvMsgRespone(other.Next(110018));
            Assert.Equal("Player4801", answer.name);
            Assert.Equal("psst back", answer.data);
            Assert.Contains(LanguageMgr.getValue(130134) + "Player4802", WaitFor(Private + "/grid", "psst back", 3));
        }
    }

    // Job 35's rule: with no free message left a world message takes a trumpet; sending again within
    // three seconds is refused by the client, and with neither left the server refuses it.
    [Fact]
    public void WorldMessagesTakeATrumpetWhenNoFreeOneIsLeft()
    {
        if (RunElsewhere())
            return;
        StartServer();
        GameServer.User user = s_server.State.GetOrAddUser(4811);
        user.FreeChats = 0;
        user.Trumpet = 1;
        logIn("4811");
        Run("click " + Hall + "/btnChat");
        string page = WaitFor(World, "(1)", 3);
        Assert.Contains("trumpetLabel  UILabel=\"(1)\"", page);
        Assert.DoesNotContain("FreeNum", page);

        Run("type " + World + "/Input one");
        Run("click " + World + "/BtnSend");
        Assert.Contains("trumpetLabel  UILabel=\"(0)\"", WaitFor(World, "(0)", 3));
        WaitFor(World + "/grid", "one", 3);
        Run("type " + World + "/Input two");
        Run("click " + World + "/BtnSend");
        Assert.Contains(LanguageMgr.getValue(130145), WaitFor(Notify, LanguageMgr.getValue(130145), 2));
        Run("click " + Notify + "/BtnConfirm");

        Run("wait 3.2");
        Run("click " + World + "/BtnSend");
        Run("wait 0.5");
        Assert.Equal("two", new SendPublicMsgRequest(ServerSaw(10023)).data);
        Assert.Contains("Input  UIInput=\"two\"", Run("show " + World));
        Assert.DoesNotContain("two[-]", Run("show " + World + "/grid"));
        lock (s_server.State)
        {
            Assert.Equal(0u, user.Trumpet);
        }
    }

    // Jobs 34 and 35's rule: a name in the world chat opens its popup, closed until then, where it
    // can be blacklisted, and a private message then no longer reaches the user who blacklisted its
    // sender; the popup's chat button opens the private page, and to a user who is not online the
    // client says so.
    [Fact]
    public void ABlacklistedSenderNoLongerReachesTheUser()
    {
        if (RunElsewhere())
            return;
        logIn("4821");
        using (Peer other = new Peer(4822))
        {
            Run("click " + Hall + "/btnChat");
            other.Send(new SendPublicMsgRequest { uin = 4822, data = "spam" });
            WaitFor(World + "/grid", "spam", 3);
            Assert.DoesNotContain("btnAddToBlacklist", Run("show " + World));
            Run("click " + World + "/grid/0");
            Run("click " + World + "/buttonWin/btnAddToBlacklist");
            AddFriendRequest add = new AddFriendRequest(ServerSaw(10052));
            Assert.Equal(2, add.f_type);
            Assert.Equal("Player4822", add.f_name);

            other.Send(new SendMsgRequest { send_name = "Player4822", recv_name = "Player4821", data = "more spam" });
            Assert.Equal(0u, new SendMsgRespone(other.Next(110017)).flag);
            Run("click " + Chat + "/privateToggle");
            Run("wait 0.5");
            Assert.DoesNotContain("more spam", Run("show " + Private + "/grid"));
        }
        Run("click " + Chat + "/worldToggle");
        Run("wait 0.5");
        Run("click " + World + "/grid/0");
        Run("click " + World + "/buttonWin/btnChat");
        Run("type " + Private + "/Input still there?");
        Run("click " + Private + "/BtnSend");
        Run("wait 0.5");
        Assert.Equal("Player4822", new SendMsgRequest(ServerSaw(10017)).recv_name);
        Assert.Contains(LanguageMgr.getValue(130258), WaitFor(Notify, LanguageMgr.getValue(130258), 3));
    }

    // Job 36: on the share page a channel the server switched off has no button; sharing on QQ opens
    // the share service's link and reports the share to the game server.
    [Fact]
    public void SharesOnQQAndBothServicesHearOfIt()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.Flags[2204] = 0;
        logIn("4901");
        ServerSaw(10107);
        Run("wait 0.5");
        // The activity panel's share tab, the server's third activity, shows this page.
        Run("click " + Hall + "/btnActivity");
        string tab = Ui + "/ActivityPanel/ToggleScrollView/ActivityButtonToggle2";
        Assert.Contains("Label  UILabel=\"Invite Friends\"", Run("show " + tab));
        Run("click " + tab);
        string page = Run("show " + SharePage);
        Assert.Contains("QQSprite", page);
        Assert.DoesNotContain("WeiBoSprite", page);
        Assert.Contains(string.Format(LanguageMgr.getValue(121007), "Fishing"), page);
        Assert.StartsWith("inactive", Run("click " + SharePage + "/ContentSprite/WeiBoSprite"));

        Run("click " + SharePage + "/btnOpen");
        Run("click " + SharePage + "/ContentSprite/QQSprite");
        UserShareRequest share = new UserShareRequest(ServerSaw(10090));
        Assert.Equal(4901u, share.uin);
        Assert.Equal("qq", share.channel);
        for (int i = 0; i < 30 && shareLinks(4901) == 0; i++)
            Run("wait 0.1");
        Assert.Equal(1, shareLinks(4901));
    }

    static int shareLinks(uint uin)
    {
        lock (s_server.State)
        {
            return s_server.State.Shares.FindAll(s => s.Uin == uin && s.Via == "http" && s.Channel == "qq").Count;
        }
    }

    // Logs in; LogIn waits for the client's own hop to the room list, which would close a panel
    // opened before it.
    static void logIn(string uid)
    {
        LogIn(uid, string.Empty, "0");
    }

    static void addFriend(string name)
    {
        Run("click " + Friends + "/BtnAddFriend");
        Run("type " + Friends + "/AddFriendPanel/RequestId " + name);
        Run("click " + Friends + "/AddFriendPanel/BtnAdd");
    }
}
