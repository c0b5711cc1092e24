extern alias server;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.Loader;
using System.Text.RegularExpressions;
using System.Threading;
using FishStructs;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;

// The program run as a person runs it, for the job tests: the server stand-in on loopback, the
// example's start, console commands, and what the screen and the server then hold.
public abstract class ProgramTest
{
    protected const string Hall = "GameManager/UIRoot/UI_Hall/HallWindow/HallWindow";
    protected const string Notify = "GameManager/UIRoot/UI_Common/NotifyWindow/Window";
    protected const string Fish = "GameScene/fishParent";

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
        // The login opens the day's check-in, filled from its status; closing it opens the VIP
        // packages, and closing those goes back to the hall, which opens the room list.
        const string checkIn = "GameManager/UIRoot/UI_Hall/SubWindow/CheckInPanel/Window";
        Assert.Contains("daysLabel", WaitFor(checkIn, "daysLabel", 5));
        Run("click " + checkIn + "/BtnClose");
        const string packages = "GameManager/UIRoot/UI_Common/VipPackagePanel/Window";
        Assert.Contains("BtnVip", WaitFor(packages, "BtnVip", 5));
        Run("click " + packages + "/Background/TopBackground/window/BtnClose");
        WaitForRoomList();
        return hall;
    }

    // Runs frames until the login has hopped on to the room list, as a person waits for it before
    // opening a window the room list would close.
    protected static void WaitForRoomList()
    {
        for (float t = 0; t < 10 && HallController.Instance.NowWin != HallSunWin.Room; t += 0.25f)
            Run("wait 0.25");
        Assert.Equal(HallSunWin.Room, HallController.Instance.NowWin);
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

    // The catches the client was told of (110005), in order, from Seated on.
    protected static readonly List<HitFishRespone> s_catches = new List<HitFishRespone>();

    // Waits until the game window shows the player seated; from then on the catches are kept.
    protected static void Seated(string uid)
    {
        Assert.Contains("Player" + uid, WaitFor("GameManager/UIRoot/UI_Game", "Player" + uid, 5));
        MessageManager.register(110005, (id, frame) => s_catches.Add(new HitFishRespone(frame)));
    }

    // Leaves the room by its button and waits until the game window has closed.
    protected static void LeaveRoom()
    {
        Run("click GameManager/UIRoot/UI_Game/widgetButtonLeave");
        Run("click " + Notify + "/BtnConfirm");
        Left();
    }

    // Whether the game window closes within three seconds.
    protected static bool Left()
    {
        for (int i = 0; i < 12 && Run("show GameManager/UIRoot/UI_Game").Length > 0; i++)
            Run("wait 0.25");
        return Run("show GameManager/UIRoot/UI_Game").Length == 0;
    }

    // Touches the fish whose name starts so, nearest the gun, until done.
    protected static bool ShootUntil(string name, Func<bool> done)
    {
        for (int i = 0; i < 20 && !done(); i++)
        {
            Match at = null;
            float best = float.MaxValue;
            string[] lines = Run("show " + Fish).Split('\n');
            for (int j = 0; j + 1 < lines.Length; j++)
            {
                Match m = Regex.Match(lines[j + 1], @"body  at (-?\d+) (-?\d+)");
                if (!lines[j].Trim().StartsWith(name) || !m.Success)
                    continue;
                float x = float.Parse(m.Groups[1].Value) - 640;
                float y = float.Parse(m.Groups[2].Value) - 360;
                if (Math.Abs(x) < 620 && Math.Abs(y) < 340 && x * x + y * y < best)
                {
                    best = x * x + y * y;
                    at = m;
                }
            }
            if (at != null)
                Run("touch " + at.Groups[1].Value + " " + at.Groups[2].Value);
            Run("wait 0.4");
        }
        return done();
    }

    // The fish of that tDictFish id among the catches, and what the catches paid.
    protected static int Caught(int fishType)
    {
        int count = 0;
        foreach (HitFishRespone caught in s_catches.ToArray())
        {
            foreach (FishHitData fish in caught.fishdata)
            {
                FormationData row = DataManager.instance.getFormationFish((int)(fish.fishid >> 8 & 0xFFF), (int)(fish.fishid & 0xFF));
                if (row.fishTypeID == fishType)
                    count++;
            }
        }
        return count;
    }

    protected static long CaughtCoins()
    {
        long coins = 0;
        foreach (HitFishRespone caught in s_catches.ToArray())
            coins += caught.score;
        return coins;
    }

    // A fixed roll for the server's catches.
    protected sealed class FixedLuck : System.Random
    {
        readonly double _roll;

        public FixedLuck(double roll)
        {
            _roll = roll;
        }

        public override double NextDouble()
        {
            return _roll;
        }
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

    // Another player on a connection of its own, speaking the game's messages: logged in, and
    // seated in a room as its client would be when given one.
    protected sealed class Peer : IDisposable
    {
        readonly TcpClient _client;
        readonly NetworkStream _stream;
        readonly List<byte[]> _frames = new List<byte[]>();
        readonly Dictionary<uint, int> _taken = new Dictionary<uint, int>();

        public Peer(uint uin, uint roomId = 0, GameServer.Server server = null)
        {
            server = server ?? s_server;
            if (server == null)
            {
                StartServer();
                server = s_server;
            }
            _client = new TcpClient("127.0.0.1", server.Port);
            _stream = _client.GetStream();
            new Thread(read) { IsBackground = true }.Start();
            protoRalranorAuthorizeReq login = new protoRalranorAuthorizeReq();
            login.userId = uin;
            login.account = uin.ToString();
            login.device_id = uin.ToString();
            Send(login);
            WaitFor(110000);
            if (roomId == 0)
                return;
            IntoGameRequest into = new IntoGameRequest();
            into.uin = uin;
            into.room_id = roomId;
            Send(into);
            Assert.Equal(1, new IntoGameRespone(WaitFor(110002)).intoroom_flag);
        }

        public void Send(MsgHead msg)
        {
            ByteArray ba = new ByteArray();
            msg.packData(ba);
            byte[] frame = ba.getBytes();
            _stream.Write(frame, 0, frame.Length);
        }

        // The first frame with that id, waiting up to three seconds for it; with count, the
        // count-th one.
        public byte[] WaitFor(uint id, int count = 1)
        {
            for (int i = 0; i < 30; i++)
            {
                lock (_frames)
                {
                    List<byte[]> found = _frames.FindAll(f => idOf(f) == id);
                    if (found.Count >= count)
                        return found[count - 1];
                }
                Thread.Sleep(100);
            }
            throw new Xunit.Sdk.XunitException("the peer got no " + id);
        }

        // The frame with that id after the one Next last gave.
        public byte[] Next(uint id)
        {
            _taken[id] = _taken.GetValueOrDefault(id) + 1;
            return WaitFor(id, _taken[id]);
        }

        public byte[] Last(uint id)
        {
            lock (_frames)
            {
                return _frames.FindLast(f => idOf(f) == id);
            }
        }

        public int Count(uint id)
        {
            lock (_frames)
            {
                return _frames.FindAll(f => idOf(f) == id).Count;
            }
        }

        static uint idOf(byte[] frame)
        {
            return (uint)(frame[4] << 24 | frame[5] << 16 | frame[6] << 8 | frame[7]);
        }

        void read()
        {
            byte[] header = new byte[16];
            try
            {
                while (readFull(header, 16))
                {
                    int len = header[0] << 24 | header[1] << 16 | header[2] << 8 | header[3];
                    byte[] frame = new byte[len];
                    Buffer.BlockCopy(header, 0, frame, 0, 16);
                    if (!readFull(frame, 16, len - 16))
                        return;
                    lock (_frames)
                    {
                        _frames.Add(frame);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        bool readFull(byte[] buf, int count)
        {
            return readFull(buf, 0, count);
        }

        bool readFull(byte[] buf, int pos, int count)
        {
            while (count > 0)
            {
                int n = _stream.Read(buf, pos, count);
                if (n <= 0)
                    return false;
                pos += n;
                count -= n;
            }
            return true;
        }

        public void Dispose()
        {
            _client.Close();
        }
    }
}
