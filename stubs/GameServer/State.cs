// Part of the game-server stand-in: the in-memory state every handler reads and changes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using FishStructs;

namespace GameServer
{
    public partial class User
    {
        public uint Uin;
        public string Account = string.Empty;
        public string DeviceId = string.Empty;
        public string Nick = string.Empty;
        public uint Vip;
        public long Coin;
        public long Ticket;
        public long Money;
        public long BankCoin;
        // What the user has handed back to the hall app (10332) and not drawn again (10331).
        public long HallCoin;
        public long HallTicket;
        public long HallMoney;
        public uint TotalRecharge;
        public uint Trumpet;
        // 1 until the first login reply has gone out.
        public uint NewbieFlag = 1;
        public int Language;
        public string Portrait = string.Empty;
        public List<FriendInfo> Friends = new List<FriendInfo>();
        public List<PkgInfo> Items = new List<PkgInfo>();
        public List<NewMailInfo> Mails = new List<NewMailInfo>();
        public List<TaskInfo> Tasks = new List<TaskInfo>();
        // vip level -> reward status (0 = not yet taken)
        public Dictionary<uint, uint> VipRewards = new Dictionary<uint, uint>();
        public List<DateTime> SignInDays = new List<DateTime>();
    }

    public partial class Room
    {
        public uint Id;
        public string Name = string.Empty;
        public byte Flag;
        public uint MinCoin;
        public string GunList = string.Empty;
        // "HHMM-HHMM" from tDictRoom, empty when always open.
        public string OpenTimes = string.Empty;
        // Uin per seat, 0 when free.
        public uint[] Seats = new uint[4];

        /// <summary>
        /// Whether the room is open at now; time is then when it closes, else when it next opens, as
        /// "HH:MM" with hours past 24 for tomorrow (what the challenge list prints), and left the
        /// seconds until then.
        /// </summary>
        public bool IsOpen(DateTime now, out string time, out uint left)
        {
            time = string.Empty;
            left = 0;
            string[] span = OpenTimes.Split('-');
            if (span.Length != 2)
                return true;
            DateTime from = now.Date.AddHours(int.Parse(span[0]) / 100).AddMinutes(int.Parse(span[0]) % 100);
            DateTime to = now.Date.AddHours(int.Parse(span[1]) / 100).AddMinutes(int.Parse(span[1]) % 100);
            bool open = from <= now && now < to;
            DateTime at = open ? to : (now < from ? from : from.AddDays(1));
            int hours = (int)(at - now.Date).TotalHours;
            time = hours.ToString("00") + ":" + at.Minute.ToString("00");
            left = (uint)(at - now).TotalSeconds;
            return open;
        }
    }

    public class Area
    {
        public uint Id;
        public uint Flags;
        public string Name = string.Empty;
        public string Note = string.Empty;
        public List<Room> Rooms = new List<Room>();
    }

    public class Order
    {
        public string Id = string.Empty;
        public string Page = string.Empty;
        public uint Uin;
        public int Amount;
        public int RechargeId;
        public bool Paid;
    }

    public class SeenRequest
    {
        public uint Id;
        public string Name = string.Empty;
        // The user logged in on the connection it came from, 0 before login.
        public uint Uin;
        public byte[] Frame;
    }

    public partial class GameState
    {
        public const long START_COINS = 100000;
        public const uint GAME_ID = 1;
        // Every id of the client's FlagManager.flagStatus.
        static readonly uint[] FLAG_IDS = {
            1100, 1101, 1102, 1103, 1200, 1201, 1202, 1203, 1300, 1301, 1400, 1401, 1500, 1600,
            1700, 17000, 1701, 1702, 1703, 1704, 1705, 1706, 1707, 1708, 1800, 1900, 2000, 2100,
            2200, 2201, 2202, 2203, 2204, 2205, 2300, 2400, 2500, 2600, 2700, 2800, 2900, 3000,
            3100, 3200, 3300, 3400 };

        public readonly string DataDir;
        public Dictionary<uint, User> Users = new Dictionary<uint, User>();
        public List<Area> Areas = new List<Area>();
        // Client switch id -> flag; the client shows a switch only when its flag is 1.
        public Dictionary<uint, uint> Flags = new Dictionary<uint, uint>();
        // 110348's status: 1 shows the shop and the items.
        public int FunctionStatus = 1;
        // uin -> errcode of the 109001 its login gets.
        public Dictionary<uint, int> Refused = new Dictionary<uint, int>();
        public List<OrderBroadcastInfo> OrderBroadcasts = new List<OrderBroadcastInfo>();
        public List<Order> Orders = new List<Order>();
        public List<uint> VipLevels = new List<uint>();
        public List<SeenRequest> Requests = new List<SeenRequest>();

        public GameState(string dataDir)
        {
            DataDir = dataDir;
            foreach (uint id in FLAG_IDS)
                Flags[id] = 1;
            Area hall = new Area { Id = 1, Flags = 0, Name = "Hall" };
            // The client asks for the challenge rooms as area 4 (HallWindow.ChallengeWin).
            Area challenge = new Area { Id = 4, Flags = 2, Name = "Challenge" };
            Areas.Add(hall);
            Areas.Add(challenge);
            // Ordinary rooms (flag 0) are listed in the hall area, the match rooms in the challenge area.
            foreach (Dictionary<string, string> row in readTable("tDictRoom"))
            {
                Room room = new Room
                {
                    Id = uint.Parse(row["ROOM_ID"]),
                    Name = row["ROOM_NAME"],
                    Flag = byte.Parse(row["ROOM_FLAG"]),
                    MinCoin = uint.Parse(row["PUT_SCORE_MIN"]),
                    GunList = row["GUN_LIST"],
                    OpenTimes = row["OPEN_TIMES"]
                };
                (room.Flag == 0 ? hall : challenge).Rooms.Add(room);
            }
            foreach (Dictionary<string, string> row in readTable("tDictVip"))
                VipLevels.Add(uint.Parse(row["VIP_LEVEL"]));
        }

        List<Dictionary<string, string>> readTable(string name)
        {
            string text = File.ReadAllText(Path.Combine(DataDir, name + ".json"));
            return JsonSerializer.Deserialize<List<Dictionary<string, string>>>(text);
        }

        public User FindUser(uint uin)
        {
            User user;
            return Users.TryGetValue(uin, out user) ? user : null;
        }

        public User GetOrAddUser(uint uin)
        {
            User user = FindUser(uin);
            if (user == null)
            {
                user = new User { Uin = uin, Nick = "Player" + uin, Coin = START_COINS };
                Users[uin] = user;
            }
            return user;
        }

        public Area FindArea(uint id)
        {
            return Areas.Find(a => a.Id == id);
        }

        public Order FindOrder(string id)
        {
            return Orders.Find(o => o.Id == id);
        }

    }
}
