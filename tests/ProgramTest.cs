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

// The program run as a person runs it, for the job tests: the server stand-in on loopback, the
// example's start, console commands, and what the screen and the server then hold.
public abstract class ProgramTest
{
    protected const string Hall = "GameManager/UIRoot/UI_Hall/HallWindow/HallWindow";
    protected const string Notify = "GameManager/UIRoot/UI_Common/NotifyWindow/Window";

    protected static GameServer.Server s_server;
    static string s_prefs;
    static string s_oldPrefs;

    // True when the calling test has now run in a fresh program; false inside that program.
    protected bool RunElsewhere([CallerMemberName] string test = null)
    {
        return FreshProgram.RunElsewhere(GetType(), test);
    }

    // The server stand-in on free ports, and the client's config pointed at them.
    protected static void StartServer()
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

    protected static void End()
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

    protected static string LogIn(string uid, string token, string stones)
    {
        StartServer();
        Program.Start(uid, token, stones);
        string hall = WaitFor(Hall, "Player" + uid, 10);
        Assert.Contains("nickLabel  UILabel=\"Player" + uid + "\"", hall);
        return hall;
    }

    protected static string Run(string line)
    {
        return ConsoleHost.Execute(line);
    }

    // Runs frames until the screen under path shows text, for at most that many seconds.
    protected static string WaitFor(string path, string text, float seconds)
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
    protected static byte[] ServerSaw(uint id)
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
        public static bool RunElsewhere(Type test, string method)
        {
            if (AssemblyLoadContext.GetLoadContext(test.Assembly) != AssemblyLoadContext.Default)
                return false;
            Type type = new FreshProgram().LoadFromAssemblyName(new AssemblyName("Tests")).GetType(test.FullName);
            try
            {
                type.GetMethod(method).Invoke(Activator.CreateInstance(type), null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            finally
            {
                type.GetMethod(nameof(End), BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy).Invoke(null, null);
            }
            return true;
        }
    }
}
