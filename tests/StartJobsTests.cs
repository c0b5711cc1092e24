extern alias server;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// Jobs 1, 8 and 9 of the survey, run from the start as a person runs them: the server stand-in on
// loopback, the example's start, console commands, and what the screen and the server then hold.
public class StartJobsTests
{
    const string Hall = "GameManager/UIRoot/UI_Hall/HallWindow/HallWindow";
    const string Notify = "GameManager/UIRoot/UI_Common/NotifyWindow/Window";

    static GameServer.Server s_server;
    static string s_prefs;
    static string s_oldPrefs;

    // Job 1: the hall app's identity logs in; when the server goes away the client says so, and its
    // retry logs in again once the server is back.
    [Fact]
    public void LogsInWithTheHallIdentityAndReconnectsWhenTheServerIsBack()
    {
        if (FreshProgram.RunElsewhere())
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
        if (FreshProgram.RunElsewhere())
            return;
        StartServer();
        s_server.State.Refused[4343] = 3;
        Program.Start("4343", string.Empty, "0");
        Assert.Contains(LanguageMgr.getValue(130281), WaitFor(Notify, LanguageMgr.getValue(130281), 10));
        Assert.DoesNotContain("Player4343", Run("show " + Hall));

        Run("click " + Notify + "/BtnConfirm");
        Assert.Equal(new[] { "ReturnHallFromFishAndOffline" }, sc.gameManager.calls);
    }

    // Job 8: the return button hands the coins back (10332) and, on the reply, returns to the hall app.
    [Fact]
    public void ReturnButtonDepositsTheCoinsAndHandsBackToTheHall()
    {
        if (FreshProgram.RunElsewhere())
            return;
        StartServer();
        s_server.State.GetOrAddUser(4444).Coin = 2500;
        LogIn("4444", string.Empty, "0");
        // The button waits for the login's draw of the hall's coins (10331) to be answered.
        ServerSaw(10331);
        Run("wait 0.5");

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
        if (FreshProgram.RunElsewhere())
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

    // The server stand-in on free ports, and the client's config pointed at them.
    static void StartServer()
    {
        if (s_server != null)
            return;
        s_server = new GameServer.Server(0, 0);
        s_server.Start();
        string file = Path.Combine(AppContext.BaseDirectory, "Resources", "json@", "tDictClientConfig.json");
        string text = File.ReadAllText(file);
        text = Regex.Replace(text, "\"(GAME|GETIP)_PORTS\": \\[\"\\d+\"\\]", m => "\"" + m.Groups[1].Value + "_PORTS\": [\"" + s_server.Port + "\"]");
        text = Regex.Replace(text, "127\\.0\\.0\\.1:\\d+", "127.0.0.1:" + s_server.HttpPort);
        File.WriteAllText(file, text);
        s_prefs = Path.Combine(Path.GetTempPath(), "start-jobs-" + Guid.NewGuid().ToString("N"));
        s_oldPrefs = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA");
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", s_prefs);
    }

    static void End()
    {
        EngineLoop.Reset();
        if (s_server != null)
            s_server.Stop();
        if (s_prefs == null)
            return;
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA", s_oldPrefs);
        if (Directory.Exists(s_prefs))
            Directory.Delete(s_prefs, true);
    }

    static string LogIn(string uid, string token, string stones)
    {
        StartServer();
        Program.Start(uid, token, stones);
        string hall = WaitFor(Hall, "Player" + uid, 10);
        Assert.Contains("nickLabel  UILabel=\"Player" + uid + "\"", hall);
        return hall;
    }

    static string Run(string line)
    {
        return ConsoleHost.Execute(line);
    }

    // Runs frames until the screen under path shows text, for at most that many seconds.
    static string WaitFor(string path, string text, float seconds)
    {
        string screen = Run("show " + path);
        for (float t = 0; t < seconds && !screen.Contains(text); t += 0.25f)
        {
            Run("wait 0.25");
            screen = Run("show " + path);
        }
        return screen;
    }

    // The last request with that id the server got, waiting up to two seconds for it.
    static byte[] ServerSaw(uint id)
    {
        for (int i = 0; i < 20; i++)
        {
            lock (s_server.State)
            {
                GameServer.SeenRequest seen = s_server.State.Requests.FindLast(r => r.Id == id);
                if (seen != null)
                    return seen.Frame;
            }
            Thread.Sleep(100);
        }
        throw new Xunit.Sdk.XunitException("the server saw no request " + id);
    }

    // Each test starts the program afresh, as a new process would: the game keeps its singletons,
    // message handlers and events in static state for the life of the program, so the test runs
    // again with the game, the engine, the start and the server stand-in loaded anew.
    sealed class FreshProgram : AssemblyLoadContext
    {
        static readonly string[] Own = { "Assembly-CSharp", "UnityEngine", "example", "GameServer", "Tests" };

        protected override Assembly Load(AssemblyName name)
        {
            if (Array.IndexOf(Own, name.Name) < 0)
                return null;
            return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
        }

        // True when the calling test has now run in a fresh program; false inside that program.
        public static bool RunElsewhere([CallerMemberName] string test = null)
        {
            if (AssemblyLoadContext.GetLoadContext(typeof(StartJobsTests).Assembly) != AssemblyLoadContext.Default)
                return false;
            Type type = new FreshProgram().LoadFromAssemblyName(new AssemblyName("Tests")).GetType(typeof(StartJobsTests).FullName);
            try
            {
                type.GetMethod(test).Invoke(Activator.CreateInstance(type), null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            finally
            {
                type.GetMethod(nameof(End), BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
            }
            return true;
        }
    }
}
