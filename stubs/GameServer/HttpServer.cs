// Part of the game-server stand-in: the HTTP services on loopback (DNS look-up, stat pings, recharge orders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace GameServer
{
    public class HttpServer
    {
        // The key the client's NetWork.CDns2IP encrypts the look-up with.
        const string DNS_KEY = "YOUR_KEY";

        readonly Server _server;
        readonly TcpListener _listener;

        public int Port;

        public HttpServer(Server server, int port)
        {
            _server = server;
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            Port = ((IPEndPoint)_listener.LocalEndpoint).Port;
            Task.Run(acceptLoop);
        }

        public void Stop()
        {
            _listener.Stop();
        }

        async Task acceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await _listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => serve(client));
            }
        }

        void serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string line = reader.ReadLine();
                    if (string.IsNullOrEmpty(line))
                        return;
                    while (!string.IsNullOrEmpty(reader.ReadLine()))
                    {
                    }
                    string[] parts = line.Split(' ');
                    string target = parts.Length > 1 ? parts[1] : "/";
                    int status = 200;
                    string body = answer(target, ref status);
                    byte[] data = Encoding.UTF8.GetBytes(body);
                    string head = "HTTP/1.1 " + status + (status == 200 ? " OK" : " Not Found") + "\r\n"
                        + "Content-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n";
                    byte[] headData = Encoding.ASCII.GetBytes(head);
                    stream.Write(headData, 0, headData.Length);
                    stream.Write(data, 0, data.Length);
                }
                catch (IOException)
                {
                }
            }
        }

        string answer(string target, ref int status)
        {
            int q = target.IndexOf('?');
            string path = q < 0 ? target : target.Substring(0, q);
            Dictionary<string, string> args = parseQuery(q < 0 ? string.Empty : target.Substring(q + 1));
            switch (path)
            {
                case "/d":
                    return lookUp(args);
                case "/stat":
                    Server.Log("stat " + target);
                    return "ok";
                case "/share/":
                    return _server.ShareLink(args);
                case "/thirdpay.aspx":
                case "/googleplayresult.aspx":
                    return order(path, args);
                default:
                    Server.Log("http 404 " + target);
                    status = 404;
                    return "not found";
            }
        }

        /// <summary>
        /// Every name is on loopback. With id= the name comes DES-encrypted in hex and the answer goes
        /// back the same way, with the time to live after a comma when ttl=1 asks for it.
        /// </summary>
        string lookUp(Dictionary<string, string> args)
        {
            string dn;
            args.TryGetValue("dn", out dn);
            string ip = "127.0.0.1";
            if (!args.ContainsKey("id"))
            {
                Server.Log("dns " + dn + " -> " + ip);
                return ip;
            }
            Server.Log("dns " + des(dn, false) + " -> " + ip);
            string ttl;
            if (args.TryGetValue("ttl", out ttl) && ttl == "1")
                ip += ",60";
            return des(ip, true);
        }

        static string des(string text, bool encrypt)
        {
            using (DES des = DES.Create())
            {
                des.Key = Encoding.UTF8.GetBytes(DNS_KEY.Substring(0, 8));
                if (encrypt)
                    return Convert.ToHexString(des.EncryptEcb(Encoding.UTF8.GetBytes(text), PaddingMode.PKCS7));
                return Encoding.UTF8.GetString(des.DecryptEcb(Convert.FromHexString(text ?? string.Empty), PaddingMode.PKCS7));
            }
        }

        /// <summary>
        /// Both recharge pages create an order that stays unpaid; only Server.MarkPaid pays one. The
        /// order page answers what PayBase parses (Result 0 and the orderid), the purchase report
        /// says whether its order is paid.
        /// </summary>
        string order(string page, Dictionary<string, string> args)
        {
            string id;
            lock (_server.State)
            {
                Order order = args.TryGetValue("orderid", out id) ? _server.State.FindOrder(id) : null;
                if (order == null)
                {
                    string value;
                    order = new Order { Id = (_server.State.Orders.Count + 1).ToString(), Page = page };
                    if (args.TryGetValue("uin", out value))
                        uint.TryParse(value, out order.Uin);
                    if (args.TryGetValue("amount", out value))
                        int.TryParse(value, out order.Amount);
                    if (args.TryGetValue("rechargeid", out value))
                        int.TryParse(value, out order.RechargeId);
                    _server.State.Orders.Add(order);
                }
                Server.Log("order " + order.Id + " on " + page + " for " + order.Uin + ", paid " + order.Paid);
                if (page == "/thirdpay.aspx")
                    return "{\"Result\":\"0\",\"orderid\":\"" + order.Id + "\"}";
                return "{\"Result\":\"" + (order.Paid ? 0 : 1) + "\",\"orderid\":\"" + order.Id + "\",\"status\":\"" + (order.Paid ? "paid" : "unpaid") + "\"}";
            }
        }

        static Dictionary<string, string> parseQuery(string query)
        {
            Dictionary<string, string> args = new Dictionary<string, string>();
            foreach (string pair in query.Split('&', StringSplitOptions.RemoveEmptyEntries))
            {
                int eq = pair.IndexOf('=');
                if (eq < 0)
                    args[Uri.UnescapeDataString(pair)] = string.Empty;
                else
                    args[Uri.UnescapeDataString(pair.Substring(0, eq))] = Uri.UnescapeDataString(pair.Substring(eq + 1));
            }
            return args;
        }
    }
}
