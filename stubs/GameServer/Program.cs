// Part of the game-server stand-in: the command line.
using System;
using System.Collections.Generic;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>
        /// --port N (19000), --http-port N (18080), --data DIR (Resources/json@ next to the exe),
        /// --seconds N (stop by itself after N seconds), --refuse UIN[:ERRCODE] (answer that uin's
        /// login with 109001, errcode 3 by default; may repeat). Standard input takes the console's
        /// commands (Server.InfoCommand).
        /// </summary>
        public static int Main(string[] args)
        {
            int port = 19000;
            int httpPort = 18080;
            string data = null;
            int seconds = 0;
            Dictionary<uint, int> refused = new Dictionary<uint, int>();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                string value = args[i + 1];
                switch (args[i])
                {
                    case "--port":
                        port = int.Parse(value);
                        break;
                    case "--http-port":
                        httpPort = int.Parse(value);
                        break;
                    case "--data":
                        data = value;
                        break;
                    case "--seconds":
                        seconds = int.Parse(value);
                        break;
                    case "--refuse":
                        string[] parts = value.Split(':');
                        refused[uint.Parse(parts[0])] = parts.Length > 1 ? int.Parse(parts[1]) : 3;
                        break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        return 2;
                }
            }
            Server server = new Server(port, httpPort, data);
            foreach (var pair in refused)
                server.State.Refused[pair.Key] = pair.Value;
            server.Start();
            // Each line of standard input is a command of the server's console.
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (!server.InfoCommand(line))
                        Console.Error.WriteLine("unknown command " + line);
                }
            }) { IsBackground = true }.Start();
            ManualResetEvent stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            if (seconds > 0)
                stop.WaitOne(TimeSpan.FromSeconds(seconds));
            else
                stop.WaitOne();
            server.Stop();
            return 0;
        }
    }
}
