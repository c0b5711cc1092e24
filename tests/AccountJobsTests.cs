extern alias server;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// Jobs 2 to 7 of the survey (login panel, switching account, password recovery, the account window,
// real-name verification, the user agreement), run from the start as a person runs them.
public class AccountJobsTests : ProgramTest
{
    // The hall's window is in this tree only while the hall shows (show <path> prints a hidden
    // window's own subtree when the path names it).
    const string HallRoot = "GameManager/UIRoot/UI_Hall";
    const string Login = "GameManager/UIRoot/UI_Common/LoginPanel";
    const string Lisence = Login + "/lisenceScript";
    const string GetPasswd = "GameManager/UIRoot/UI_Common/PassWdGetWindow/Window";
    const string Account = "GameManager/UIRoot/UI_Common/AccountInfoPanel/Window";
    const string Info = Account + "/AccountInfo/InfoShowPanel";
    const string Widgets = Account + "/AccountInfo/InfoSetPanels";
    const string RealName = Account + "/RealNameAuthentication";
    const string Change = Account + "/UserChange";

    static string Text(int id)
    {
        return LanguageMgr.getValue(id);
    }

    static void Confirm()
    {
        Run("click " + Notify + "/BtnConfirm");
    }

    // The message the notice window shows after the action, then dismissed.
    static string Says(int id)
    {
        string screen = WaitFor(Notify, Text(id), 3);
        Confirm();
        return screen;
    }

    static int Count(uint id)
    {
        lock (s_server.State)
        {
            return s_server.State.Requests.FindAll(r => r.Id == id).Count;
        }
    }

    // Runs the game until the condition holds, for at most that many seconds.
    static void Until(System.Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += 0.25f)
            Run("wait 0.25");
    }

    // What the server's SMS and mail stand-in "sent" there.
    static string CodeSentTo(string to)
    {
        lock (s_server.State)
        {
            return s_server.State.SentCodes[to];
        }
    }

    // After the login the client hops on its own to the room list (check-in, then 10001), which
    // closes whatever window is open; the jobs start once it has.
    static void LogInAndSettle(uint uin)
    {
        LogIn(uin.ToString(), "tok", "0");
        Until(() => Count(10001) > 0, 5);
        Run("wait 1");
    }

    // Another login of the same user sends this one away; its notice leads to the login panel.
    static string SentAway(uint uin)
    {
        s_server.CloseClient(uin, 1004);
        Assert.Contains(Text(130280), Says(130280));
        return WaitFor(Login, "btnLogin", 3);
    }

    static void OpenAccountWindow()
    {
        Run("click " + Hall + "/btnHead");
        WaitFor(Account, "InfoShowPanel", 3);
    }

    // A widget sets the type it sends in Start, one frame after it opens.
    static void Open(string row)
    {
        Run("click " + Info + "/" + row);
        Run("wait 0.1");
    }

    // Job 2: sent away to the login panel, an empty account is refused; account and password log in
    // again, and the password is what the next login panel offers.
    [Fact]
    public void LogsInAgainFromTheLoginPanel()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5201);
        Assert.Contains("accountInput", SentAway(5201));
        Assert.DoesNotContain("nickLabel", Run("show " + HallRoot));

        Run("type " + Login + "/passwdInput secret123");
        Run("click " + Login + "/btnLogin");
        Assert.Contains(Text(130060), Says(130060));

        Run("type " + Login + "/accountInput fisher");
        Run("type " + Login + "/passwdInput secret123");
        Run("click " + Login + "/btnLogin");
        Assert.Contains("Player5201", WaitFor(HallRoot, "nickLabel  UILabel=\"Player5201\"", 5));
        Assert.Equal("", Run("show " + Login).Trim());
        Assert.Equal(2, Count(9003));
        Assert.Equal("secret123", PlayerPrefs.GetString("Passwd"));
    }

    // Job 3: the account window's user change asks first, then reconnects and logs in again.
    [Fact]
    public void SwitchesAccountFromTheAccountWindow()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5301);
        OpenAccountWindow();
        Assert.DoesNotContain("UserChange", Run("show " + Account));
        Run("click " + Account + "/BtnChangeUser");
        Run("type " + Change + "/PasswdInput other123");
        Run("click " + Change + "/BtnChange");
        Assert.Contains(Text(130075), Says(130075));

        Run("type " + Change + "/AccountInput other");
        Run("type " + Change + "/PasswdInput other123");
        Run("click " + Change + "/BtnChange");
        Assert.Contains(Text(130077), WaitFor(Notify, Text(130077), 2));
        Assert.Equal(1, Count(9003));
        Confirm();
        // The login reply saves the password the player typed.
        Until(() => PlayerPrefs.GetString("Passwd") == "other123", 10);
        Assert.Equal("other123", PlayerPrefs.GetString("Passwd"));
        Assert.Equal(2, Count(9003));
        Assert.Contains("Player5301", Run("show " + Hall));
    }

    // Job 4: from the login panel, a code goes to the bound phone; a wrong code is refused, the
    // right one sets the new password and logs in with it.
    [Fact]
    public void RecoversThePasswordBySmsCode()
    {
        if (RunElsewhere())
            return;
        StartServer();
        GameServer.User user = s_server.State.GetOrAddUser(5401);
        user.Phone = "13800005401";
        user.Password = "oldpass11";
        LogInAndSettle(5401);
        SentAway(5401);

        Run("click " + Login + "/btnGetPasswd");
        Run("type " + GetPasswd + "/PhoneNumInput 13800005401");
        Run("click " + GetPasswd + "/TimeSprite");
        Assert.Contains(Text(130012), Says(130012));
        string code = CodeSentTo("13800005401");

        Run("type " + GetPasswd + "/PhoneNumInput 13800005401");
        Run("type " + GetPasswd + "/VerifyNumInput " + (code == "000000" ? "111111" : "000000"));
        Run("type " + GetPasswd + "/NewPassWdInput newpass22");
        Run("type " + GetPasswd + "/ConfirmPassWdInput newpass22");
        Run("click " + GetPasswd + "/btnResetLogin");
        Assert.Contains(Text(130014), Says(130014));
        Assert.Equal("oldpass11", user.Password);

        Run("type " + GetPasswd + "/PhoneNumInput 13800005401");
        Run("type " + GetPasswd + "/VerifyNumInput " + code);
        Run("type " + GetPasswd + "/NewPassWdInput newpass22");
        Run("type " + GetPasswd + "/ConfirmPassWdInput newpass22");
        Run("click " + GetPasswd + "/btnResetLogin");
        Assert.Contains("Player5401", WaitFor(HallRoot, "nickLabel  UILabel=\"Player5401\"", 5));
        FishStructs.ResetPasswdNewRequest reset = new FishStructs.ResetPasswdNewRequest(ServerSaw(10308));
        Assert.Equal(code, reset.verify_code);
        Assert.Equal("newpass22", user.Password);
        Assert.Equal("newpass22", PlayerPrefs.GetString("Passwd"));
    }

    // Job 5: a phone is bound with the code sent to it (a wrong code first), which unlocks the
    // password change; the bound row is then locked.
    [Fact]
    public void BindsAPhoneByCodeThenChangesThePassword()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5501);
        OpenAccountWindow();
        Run("click " + Info + "/PassWord");
        Assert.Contains(Text(130071), Says(130071));

        string phone = Widgets + "/PhoneNumberWidget";
        Open("PhoneNumber");
        Run("type " + phone + "/NumberInput 13800005501");
        Run("click " + phone + "/BtnGetVerCode");
        Assert.Contains(Text(130235), Says(130235));
        string code = CodeSentTo("13800005501");
        foreach (string tried in new[] { code == "000000" ? "111111" : "000000", code })
        {
            Run("type " + phone + "/CodeInput " + tried);
            Run("type " + phone + "/NewPasswordInput first123");
            Run("type " + phone + "/ConfirmNewPasswordInput first123");
            Run("click " + phone + "/BtnConfirm");
            Confirm();
            Assert.Contains(Text(tried == code ? 130234 : 130241), Says(tried == code ? 130234 : 130241));
        }
        Assert.Contains("Label  UILabel=\"13800005501\"", Run("show " + Info + "/PhoneNumber"));
        Assert.StartsWith("locked", Run("click " + Info + "/PhoneNumber"));
        Assert.Equal("13800005501", s_server.State.FindUser(5501).Phone);

        string password = Widgets + "/PasswordWidget";
        Open("PassWord");
        Run("type " + password + "/OldPasswordInput first123");
        Run("type " + password + "/NewPasswordInput second12");
        Run("type " + password + "/ConfirmNewPasswordInput second12");
        Run("click " + password + "/BtnConfirm");
        Confirm();
        Assert.Contains(Text(130233), Says(130233));
        Assert.Equal("second12", s_server.State.FindUser(5501).Password);
        Assert.Equal("second12", PlayerPrefs.GetString("Passwd"));
    }

    // Job 5: the first nickname change is free, the next one wants diamonds the player lacks; the
    // email is bound by code and the avatar chosen from the list.
    [Fact]
    public void ChangesNicknameBindsEmailAndPicksAnAvatar()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5502);
        OpenAccountWindow();
        string nick = Widgets + "/NickNameWidget";
        foreach (string name in new[] { "Angler", "Angler2" })
        {
            Open("NickName");
            Run("type " + nick + "/Input " + name);
            Run("click " + nick + "/BtnConfirm");
            Confirm();
            int said = name == "Angler" ? 130232 : 130237;
            Assert.Contains(Text(said), Says(said));
        }
        Assert.Contains("nickLabel  UILabel=\"Angler\"", Run("show " + Hall));
        Assert.Equal("Angler", s_server.State.FindUser(5502).Nick);

        string email = Widgets + "/EmailWidget";
        Open("Email");
        Run("type " + email + "/EmailInput angler@example.com");
        Run("click " + email + "/BtnGetVerCode");
        Assert.Contains(Text(130235), Says(130235));
        Run("type " + email + "/CodeInput " + CodeSentTo("angler@example.com"));
        Run("click " + email + "/BtnConfirm");
        Confirm();
        Assert.Contains(Text(130234), Says(130234));
        Assert.Contains("Label  UILabel=\"angler@example.com\"", Run("show " + Info + "/Email"));

        string portrait = Widgets + "/PortraitWidget";
        Run("click " + Info + "/BtnChangePortrait");
        Run("wait 0.1");
        Run("click " + portrait + "/Portrait2");
        Run("click " + portrait + "/BtnConfirm");
        Confirm();
        Run("wait 0.5");
        Assert.Equal("Portrait2", HallWindow.Instance.portrait.spriteName);
        Assert.Equal("Portrait2", s_server.State.FindUser(5502).Portrait);
    }

    // Job 6: an empty ID number is refused by the client, a wrong check digit by the server; a good
    // one is verified and the page then shows the masked name and no submit button.
    [Fact]
    public void VerifiesTheRealName()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5601);
        OpenAccountWindow();
        Run("click " + Account + "/BtnRealNameAuthentication");
        Assert.DoesNotContain("InfoShowPanel", Run("show " + Account));
        Assert.Contains(Text(150032), Run("show " + RealName));
        Run("click " + RealName + "/BtnSubmit");
        Assert.Contains(Text(150030), Says(150030));

        Run("type " + RealName + "/IDCardInput 110105194912310021");
        Run("type " + RealName + "/NameInput 张三丰");
        Run("click " + RealName + "/BtnSubmit");
        Assert.Contains(Text(150028), Says(150028));

        Run("type " + RealName + "/IDCardInput 11010519491231002X");
        Run("type " + RealName + "/NameInput 张三丰");
        Run("click " + RealName + "/BtnSubmit");
        Assert.Contains(Text(150027), WaitFor(Notify, Text(150027), 3));
        string page = Run("show " + RealName);
        Assert.Contains(Text(150033), page);
        Assert.Contains("NameInput  UIInput=\"**丰\"", page);
        Assert.DoesNotContain("BtnSubmit", page);
        Assert.Equal(1u, s_server.State.FindUser(5601).IdStatus);
        FishStructs.protoSubmitIdInfoRequest sent = new FishStructs.protoSubmitIdInfoRequest(ServerSaw(10351));
        Assert.Equal("张三丰", sent.name);
    }

    // Job 7: the agreement pages come from tDictAgreement; unticked, it blocks the login with its
    // message and nothing is sent; ticked again, the login goes through.
    [Fact]
    public void UntickedAgreementBlocksTheLogin()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5701);
        SentAway(5701);
        Run("click " + Lisence + "/goShowLisence");
        Assert.Contains("labelPage  UILabel=\"1/2\"", Run("show " + Lisence));
        Run("click " + Lisence + "/goShowNextPage");
        Assert.Contains(Singleton<DataManager>.instance.getLisenceTextList()[1], Run("show " + Lisence + "/labelLisenceDetail"));
        Assert.Contains("labelPage  UILabel=\"2/2\"", Run("show " + Lisence));

        Run("click " + Lisence + "/goTickBg");
        Assert.DoesNotMatch("(?m)^ *goTick$", Run("show " + Lisence));
        Run("type " + Login + "/accountInput fisher");
        Run("type " + Login + "/passwdInput secret123");
        Run("click " + Login + "/btnLogin");
        Assert.Contains(Text(150001), Says(150001));
        Run("click " + Login + "/btnTorist");
        Assert.Contains(Text(150001), Says(150001));
        Run("wait 0.5");
        Assert.Equal(1, Count(9003));

        Run("click " + Lisence + "/goTickBg");
        Run("click " + Login + "/btnLogin");
        Assert.Contains("Player5701", WaitFor(HallRoot, "nickLabel  UILabel=\"Player5701\"", 5));
        Assert.Equal(2, Count(9003));
    }

    // The login panel offers the bound phone with the password saved by the last login; a guest
    // login blanks both and saves the device's id as the password instead.
    [Fact]
    public void LoginPanelOffersTheSavedPasswordAndAGuestSavesTheDevice()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5801).Phone = "13800005801";
        LogInAndSettle(5801);
        SentAway(5801);
        Run("type " + Login + "/passwdInput secret123");
        Run("click " + Login + "/btnLogin");
        WaitFor(HallRoot, "nickLabel  UILabel=\"Player5801\"", 5);

        string panel = SentAway(5801);
        Assert.Contains("accountInput  UIInput=\"13800005801\"", panel);
        Assert.Contains("passwdInput  UIInput=\"secret123\"", panel);
        Run("click " + Login + "/btnTorist");
        Assert.Contains("accountInput  UIInput=\"\"", Run("show " + Login));
        Until(() => PlayerPrefs.GetString("Passwd") != "secret123", 5);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, PlayerPrefs.GetString("Passwd"));
        Assert.Equal("13800005801", PlayerPrefs.GetString("Account"));
    }

    // The recovery window checks its inputs in order, the agreement among them, and sends nothing
    // until all pass.
    [Fact]
    public void RecoveryWindowChecksItsInputsBeforeSending()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5802);
        SentAway(5802);
        Run("click " + Login + "/btnGetPasswd");
        Run("click " + GetPasswd + "/TimeSprite");
        Assert.Contains(Text(130008), Says(130008));

        string[][] tries = {
            new[] { "", "abcd1234", "abcd1234", "130015" },
            new[] { "123456", "", "abcd1234", "130016" },
            new[] { "123456", "abcd1234", "", "130017" },
            new[] { "123456", "abcd1234", "abcd5678", "130018" },
            new[] { "123456", "密码abcd1234", "密码abcd1234", "130019" },
            new[] { "123456", "abc123", "abc123", "130020" } };
        foreach (string[] t in tries)
        {
            Run("type " + GetPasswd + "/PhoneNumInput 13800005802");
            Run("type " + GetPasswd + "/VerifyNumInput " + t[0]);
            Run("type " + GetPasswd + "/NewPassWdInput " + t[1]);
            Run("type " + GetPasswd + "/ConfirmPassWdInput " + t[2]);
            Run("click " + GetPasswd + "/btnResetLogin");
            Assert.Contains(Text(int.Parse(t[3])), Says(int.Parse(t[3])));
        }
        Run("click " + Lisence + "/goTickBg");
        Run("type " + GetPasswd + "/NewPassWdInput abcd1234");
        Run("type " + GetPasswd + "/ConfirmPassWdInput abcd1234");
        Run("click " + GetPasswd + "/btnResetLogin");
        Assert.Contains(Text(150001), Says(150001));
        Run("wait 0.5");
        Assert.Equal(0, Count(10307) + Count(10308));
    }

    // The account window's widgets check their inputs before anything is sent: phone and email
    // binding, the nickname and the real name.
    [Fact]
    public void AccountWidgetsCheckTheirInputsBeforeSending()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5803);
        OpenAccountWindow();
        string phone = Widgets + "/PhoneNumberWidget";
        Open("PhoneNumber");
        string[][] tries = {
            new[] { "", "123456", "abcd1234", "abcd1234", "130008" },
            new[] { "13800005803", "", "abcd1234", "abcd1234", "130015" },
            new[] { "13800005803", "123456", "abcd1234", "abcd5678", "130018" },
            new[] { "13800005803", "123456", "abcd12345678abcd1", "abcd12345678abcd1", "130020" } };
        foreach (string[] t in tries)
        {
            Run("type " + phone + "/NumberInput " + t[0]);
            Run("type " + phone + "/CodeInput " + t[1]);
            Run("type " + phone + "/NewPasswordInput " + t[2]);
            Run("type " + phone + "/ConfirmNewPasswordInput " + t[3]);
            Run("click " + phone + "/BtnConfirm");
            Assert.Contains(Text(int.Parse(t[4])), Says(int.Parse(t[4])));
        }
        Run("click " + phone + "/BtnBack");

        string email = Widgets + "/EmailWidget";
        Open("Email");
        Run("click " + email + "/BtnGetVerCode");
        Assert.Contains(Text(130067), Says(130067));
        Run("type " + email + "/EmailInput not-an-address");
        Run("click " + email + "/BtnGetVerCode");
        Assert.Contains(Text(130068), Says(130068));
        Run("click " + email + "/BtnBack");

        string nick = Widgets + "/NickNameWidget";
        Open("NickName");
        foreach (string[] t in new[] { new[] { "", "130073" }, new[] { "A", "130400" }, new[] { "Bad_Name", "130471" } })
        {
            Run("type " + nick + "/Input " + t[0]);
            Run("click " + nick + "/BtnConfirm");
            Assert.Contains(Text(int.Parse(t[1])), Says(int.Parse(t[1])));
        }

        Run("click " + Account + "/BtnRealNameAuthentication");
        foreach (string name in new[] { "张", "Zhang" })
        {
            Run("type " + RealName + "/IDCardInput 11010519491231002X");
            Run("type " + RealName + "/NameInput " + name);
            Run("click " + RealName + "/BtnSubmit");
            Assert.Contains(Text(150031), Says(150031));
        }
        Run("wait 0.5");
        Assert.Equal(0, Count(10020) + Count(10351));
    }

    // Job 5: the code button stays locked while its countdown runs, through a close and a reopen,
    // and takes a tap again once the countdown is over, though it ran out while the widget was closed.
    [Fact]
    public void VerifyCodeButtonUnlocksWhenItsCountdownEnds()
    {
        if (RunElsewhere())
            return;
        LogInAndSettle(5804);
        OpenAccountWindow();
        string email = Widgets + "/EmailWidget";
        Open("Email");
        Run("type " + email + "/EmailInput angler@example.com");
        Run("click " + email + "/BtnGetVerCode");
        Assert.Contains(Text(130235), Says(130235));
        Run("click " + email + "/BtnBack");
        Open("Email");
        Assert.StartsWith("locked", Run("click " + email + "/BtnGetVerCode"));
        Run("click " + email + "/BtnBack");
        Run("wait 61");
        Open("Email");
        Run("type " + email + "/EmailInput angler@example.com");
        Run("click " + email + "/BtnGetVerCode");
        Until(() => Count(10020) == 2, 3);
        Assert.Equal(2, Count(10020));
    }

    // The server's answers to a nickname: a taken one resets the field; with the diamond button
    // switched off, a paid change the player cannot afford names the other message.
    [Fact]
    public void NicknameAnswersFromTheServer()
    {
        if (RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(5804).Nick = "Taken";
        s_server.State.Flags[(uint)FlagManager.flagStatus.TOPPANEL_DIAMOND] = 0;
        LogInAndSettle(5805);
        OpenAccountWindow();
        string nick = Widgets + "/NickNameWidget";
        Open("NickName");
        foreach (string[] t in new[] { new[] { "Taken", "130236" }, new[] { "Fresh", "130232" }, new[] { "Fresh2", "130072" } })
        {
            if (!Run("show " + nick).Contains("BtnConfirm"))
                Open("NickName");
            Run("type " + nick + "/Input " + t[0]);
            Run("click " + nick + "/BtnConfirm");
            Confirm();
            Assert.Contains(Text(int.Parse(t[1])), Says(int.Parse(t[1])));
            Assert.Contains("Label  UILabel=\"" + s_server.State.FindUser(5805).Nick + "\"", Run("show " + nick + "/Input"));
        }
        Assert.Equal("Fresh", s_server.State.FindUser(5805).Nick);
    }

    // Each time the window opens, the real-name page shows the status the server holds: under
    // review and verified lock the inputs, a failed one offers the form again.
    [Fact]
    public void RealNamePageShowsTheStatusTheServerHolds()
    {
        if (RunElsewhere())
            return;
        StartServer();
        GameServer.User user = s_server.State.GetOrAddUser(5806);
        user.IdNo = "11010519491231002X";
        user.IdName = "李四";
        foreach (uint status in new uint[] { DataAccountInfo.VERIFYING, DataAccountInfo.VERIFIED_FAILD })
        {
            user.IdStatus = status;
            if (status == DataAccountInfo.VERIFYING)
                LogInAndSettle(5806);
            else
            {
                Run("click " + Account + "/BtnClose");
                Run("wait 1.5");
            }
            OpenAccountWindow();
            Run("click " + Account + "/BtnRealNameAuthentication");
            string page = Run("show " + RealName);
            if (status == DataAccountInfo.VERIFYING)
            {
                Assert.Contains(Text(150034), page);
                Assert.Contains("NameInput  UIInput=\"*四\"", page);
                Assert.DoesNotContain("BtnSubmit", page);
            }
            else
            {
                Assert.Contains(Text(150035), page);
                Assert.Contains("NameInput  UIInput=\"\"", page);
                Assert.Contains("BtnSubmit", page);
            }
        }
    }
}
