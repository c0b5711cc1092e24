// Part of the game-server stand-in: what the server tells every player unasked, set from a test or
// the server's console: the stop-server notice (110045), a big catch for the marquee (110300), and
// an exchange for the marquee (110301, kept for the 10301 of later logins).
using System;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        // What a first entry holds: the client keeps its new-player guide only for these coins.
        public const long NEWBIE_COINS = 30500;

        /// <summary>
        /// The console's lines: "notice TEXT", "catch NICK ROOM FISH COIN", "order NICK ITEM",
        /// "newbie UIN" (that user enters as a new player).
        /// </summary>
        public bool InfoCommand(string line)
        {
            string[] words = line.Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            string[] args = words.Length > 1 ? words[1].Split(' ') : new string[0];
            uint room;
            uint fish;
            uint coin;
            uint item;
            if (words.Length == 2 && words[0] == "notice")
                NoticeStopServer(words[1]);
            else if (words.Length == 2 && words[0] == "catch" && args.Length == 4 && uint.TryParse(args[1], out room)
                && uint.TryParse(args[2], out fish) && uint.TryParse(args[3], out coin))
                BroadcastCatch(args[0], room, fish, coin);
            else if (words.Length == 2 && words[0] == "order" && args.Length == 2 && uint.TryParse(args[1], out item))
                BroadcastOrder(args[0], item, DateTime.Now);
            else if (words.Length == 2 && words[0] == "newbie" && uint.TryParse(words[1], out item))
                lock (State)
                {
                    State.GetOrAddUser(item).Coin = NEWBIE_COINS;
                }
            else
                return false;
            return true;
        }

        public void NoticeStopServer(string note)
        {
            StopServerNotice msg = new StopServerNotice();
            msg.note = note;
            sendAll(msg);
            Log("stop-server notice: " + note);
        }

        public void BroadcastCatch(string nick, uint roomId, uint fishId, uint coin)
        {
            FishBroadcastRespone msg = new FishBroadcastRespone();
            msg.nick = nick;
            msg.roomId = roomId;
            msg.FishId = fishId;
            msg.coin = coin;
            sendAll(msg);
            Log("catch broadcast: " + nick + " room " + roomId + " fish " + fishId + " coin " + coin);
        }

        /// <summary>
        /// The time goes out as yyyyMMddHHmmss, the digits the client cuts into its date.
        /// </summary>
        public void BroadcastOrder(string nick, uint itemId, DateTime time)
        {
            OrderBroadcastInfo info = new OrderBroadcastInfo { nick = nick, itemId = itemId, time = time.ToString("yyyyMMddHHmmss") };
            OrderBroadcastRespone msg = new OrderBroadcastRespone();
            msg.vecOrderBroadcast.Add(info);
            lock (State)
            {
                State.OrderBroadcasts.Add(info);
            }
            sendAll(msg);
            Log("order broadcast: " + nick + " item " + itemId);
        }

        void sendAll(MsgHead msg)
        {
            foreach (Session s in onlineSessions())
                s.Send(msg);
        }
    }
}
