// Part of the game-server stand-in: the TCP listener, the frame codec and one session per connection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        // The client answers a bare header with this id when the server sends one (NetManager.MSG_HEART).
        const uint MSG_HEART = 3;

        public int Port;
        public int HttpPort;
        public readonly GameState State;

        TcpListener _listener;
        HttpServer _http;
        readonly List<Session> _sessions = new List<Session>();
        readonly Dictionary<uint, Action<Session, byte[]>> _handlers = new Dictionary<uint, Action<Session, byte[]>>();
        static Dictionary<uint, string> s_names;

        public Server(int port = 19000, int httpPort = 18080, string dataDir = null)
        {
            Port = port;
            HttpPort = httpPort;
            State = new GameState(dataDir ?? Path.Combine(AppContext.BaseDirectory, "Resources", "json@"));
            _handlers[MSG_HEART] = (s, f) => { };
            registerLogin();
            registerHall();
            registerWealth();
            registerTasks();
            registerAccount();
            registerSocial();
            registerMoney();
            registerRoom();
            registerCompete();
            // One line a feature group; each group's handlers sit in its own file.
        }

        public static void Log(string text)
        {
            Console.WriteLine("[server] " + text);
        }

        /// <summary>
        /// Binds both ports; a port of 0 takes a free one and Port/HttpPort then hold it, so a later
        /// Start binds the same ones again.
        /// </summary>
        public void Start()
        {
            _listener = new TcpListener(IPAddress.Loopback, Port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            _http = new HttpServer(this, HttpPort);
            HttpPort = _http.Port;
            Task.Run(acceptLoop);
            Log("game server on 127.0.0.1:" + Port + ", http on 127.0.0.1:" + HttpPort);
        }

        public void Stop()
        {
            if (_listener == null)
                return;
            _listener.Stop();
            _listener = null;
            _http.Stop();
            Session[] list;
            lock (_sessions)
            {
                list = _sessions.ToArray();
                _sessions.Clear();
            }
            foreach (Session s in list)
                s.Close();
            Log("stopped");
        }

        /// <summary>
        /// Sends 9999 CloseClientErrorRespone to the user's connection and drops it a second later.
        /// </summary>
        public void CloseClient(uint uin, int errorCode)
        {
            Session s = findSession(uin);
            if (s == null)
                return;
            CloseClientErrorRespone msg = new CloseClientErrorRespone();
            msg.error_code = errorCode;
            s.Send(msg);
            Task.Delay(1000).ContinueWith(t => s.Close());
        }

        /// <summary>
        /// The only way an order gets paid: the recharge pages leave every order unpaid. A paid order
        /// is credited to its user, who hears the recharge result.
        /// </summary>
        public bool MarkPaid(string orderId)
        {
            lock (State)
            {
                Order order = State.FindOrder(orderId);
                if (order == null)
                    return false;
                order.Paid = true;
                onOrderPaid(order);
                return true;
            }
        }

        async Task acceptLoop()
        {
            TcpListener listener = _listener;
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                Session s = new Session(this, client);
                lock (_sessions)
                {
                    _sessions.Add(s);
                }
                onAccept(s);
                new Thread(s.Run) { IsBackground = true }.Start();
            }
        }

        Session findSession(uint uin)
        {
            lock (_sessions)
            {
                return _sessions.Find(s => s.Uin == uin && uin != 0);
            }
        }

        // The sessions whose user has logged in.
        List<Session> onlineSessions()
        {
            lock (_sessions)
            {
                return _sessions.FindAll(s => s.Uin != 0);
            }
        }

        internal void Remove(Session s)
        {
            lock (_sessions)
            {
                _sessions.Remove(s);
            }
        }

        internal void Dispatch(Session s, uint id, byte[] frame)
        {
            lock (State)
            {
                if (id != MSG_HEART)
                    State.Requests.Add(new SeenRequest { Id = id, Name = NameOf(id), Uin = s.Uin, Frame = frame });
                Action<Session, byte[]> handler;
                if (!_handlers.TryGetValue(id, out handler))
                {
                    Log("no answer for " + id + " " + NameOf(id));
                    return;
                }
                try
                {
                    handler(s, frame);
                }
                catch (Exception e)
                {
                    Log("handler for " + id + " failed: " + e);
                }
            }
        }

        /// <summary>
        /// The FishStructs class whose constructor sets this id, a request's name before a reply's.
        /// </summary>
        public static string NameOf(uint id)
        {
            if (s_names == null)
            {
                Dictionary<uint, string> names = new Dictionary<uint, string>();
                foreach (Type t in typeof(MsgHead).Assembly.GetTypes())
                {
                    if (!t.IsSubclassOf(typeof(MsgHead)) || t.GetConstructor(Type.EmptyTypes) == null)
                        continue;
                    uint pid = ((MsgHead)Activator.CreateInstance(t)).protocol_id;
                    string old;
                    if (!names.TryGetValue(pid, out old) || (!old.Contains("Req") && t.Name.Contains("Req")))
                        names[pid] = t.Name;
                }
                s_names = names;
            }
            string name;
            return s_names.TryGetValue(id, out name) ? name : "?";
        }
    }

    public class Session
    {
        readonly Server _server;
        readonly TcpClient _client;
        readonly NetworkStream _stream;
        readonly object _sendLock = new object();

        // The user logged in on this connection, 0 before 9003.
        public uint Uin;

        public Session(Server server, TcpClient client)
        {
            _server = server;
            _client = client;
            _client.NoDelay = true;
            _stream = client.GetStream();
        }

        public IPAddress RemoteAddress
        {
            get { return ((IPEndPoint)_client.Client.RemoteEndPoint).Address; }
        }

        public void Send(MsgHead msg)
        {
            // packData hashes the frame with check_data in it, which a previous send left holding
            // its checksum; from the default value again, one message can go to several sessions.
            msg.check_data = Crc64.CRC64.DEFAULT_CHECK_CODE;
            ByteArray ba = new ByteArray();
            msg.packData(ba);
            byte[] frame = ba.getBytes();
            try
            {
                lock (_sendLock)
                {
                    _stream.Write(frame, 0, frame.Length);
                }
            }
            catch (Exception)
            {
                Close();
            }
        }

        public void Close()
        {
            _server.Remove(this);
            _client.Close();
        }

        public void Run()
        {
            byte[] header = new byte[16];
            try
            {
                while (readFull(header, 0, 16))
                {
                    uint len = readUInt(header, 0);
                    uint id = readUInt(header, 4);
                    if (len < 16 || len > 1 << 20)
                    {
                        Server.Log("bad frame length " + len + " for id " + id + ", closing");
                        break;
                    }
                    byte[] frame = new byte[len];
                    Buffer.BlockCopy(header, 0, frame, 0, 16);
                    if (!readFull(frame, 16, (int)len - 16))
                        break;
                    if (!Crc64.CRC64.CheckCrc64(frame))
                        Server.Log("crc mismatch on " + id + " " + Server.NameOf(id));
                    _server.Dispatch(this, id, frame);
                }
            }
            catch (Exception e)
            {
                if (!(e is IOException || e is ObjectDisposedException))
                    Server.Log("session error: " + e);
            }
            Close();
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

        static uint readUInt(byte[] buf, int pos)
        {
            return (uint)(buf[pos] << 24 | buf[pos + 1] << 16 | buf[pos + 2] << 8 | buf[pos + 3]);
        }
    }
}
