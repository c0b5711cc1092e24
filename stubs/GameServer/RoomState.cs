// Part of the game-server stand-in: what the fishing rooms keep (seats, the scene clock, the fish
// killed, each seat's bullets) and the client's tables they are computed from.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class User
    {
        // The room the user sits in (0 for none) and the seat, counted from 0.
        public uint RoomId;
        public int Seat;
        public uint GunId;
        // The part of Coin put on the table: shots are paid from it and catches paid into it.
        public long Bullet;
        public DateTime SeatedAt;
        // Seconds spent in rooms today before SeatedAt; the online gifts count them.
        public double RoomSeconds;
        public DateTime RoomDay;
        public int OnlineGifts;
        public int AlmsTaken;
        public DateTime AlmsDay;
        // While the double-power cannon is up, catches pay twice.
        public DateTime DoubleUntil;
    }

    public partial class Room
    {
        // The VIP level the room asks for; the client's tables do not say, the server decides.
        public uint MinVip;
        public uint SceneId;
        public DateTime SceneStart;
        // Packed ids (shoal << 20 | formation << 8 | index) of the fish killed in this scene.
        public List<uint> Dead = new List<uint>();
    }

    public class SceneInfo
    {
        public uint Id;
        public double TotalTime;
        // shoal id -> the formations it releases
        public Dictionary<uint, List<uint>> Shoals = new Dictionary<uint, List<uint>>();
        // shoal id -> the seconds into the scene it is released (Delay), and the part of the path
        // its fish swim in a second (PerSpeed)
        public Dictionary<uint, double> Delays = new Dictionary<uint, double>();
        public Dictionary<uint, double> Speeds = new Dictionary<uint, double>();
    }

    public class FishInfo
    {
        public uint TypeId;
        public int Type;
        public uint BaseScore;
        // KILLBYBOMB 1: a bomb fish's blast takes it.
        public bool KillByBomb;
    }

    public class GiftInfo
    {
        public uint ActKey;
        public uint Seconds;
        public long Coin;
        public long Ticket;
    }

    public partial class GameState
    {
        public const int ALMS_PER_DAY = 3;
        public const long ALMS_COINS = 1000;
        public const int DOUBLE_SECONDS = 30;

        public List<SceneInfo> Scenes = new List<SceneInfo>();
        // formation id << 8 | index -> fish type id
        public Dictionary<uint, uint> Formations = new Dictionary<uint, uint>();
        // formation id << 8 | index -> the part of the path the fish starts at (Per)
        public Dictionary<uint, double> PathStarts = new Dictionary<uint, double>();
        public Dictionary<uint, FishInfo> Fish = new Dictionary<uint, FishInfo>();
        // gun id -> level, the bullets one shot costs
        public Dictionary<uint, uint> Guns = new Dictionary<uint, uint>();
        // The online gifts (tDictActivity type 2) in the order they fall due.
        public List<GiftInfo> OnlineGifts = new List<GiftInfo>();
        // Decides catches; a test may put a fixed one in.
        public Random Luck = new Random();

        bool _fishLoaded;

        public void LoadFishTables()
        {
            if (_fishLoaded)
                return;
            _fishLoaded = true;
            foreach (Dictionary<string, string> row in readTable("tDictScene"))
                Scenes.Add(new SceneInfo { Id = uint.Parse(row["SceneID"]), TotalTime = double.Parse(row["TotalTime"], System.Globalization.CultureInfo.InvariantCulture) });
            foreach (Dictionary<string, string> row in readTable("tDictSceneShoal"))
            {
                SceneInfo scene = Scenes.Find(sc => sc.Id == uint.Parse(row["SceneID"]));
                List<uint> formations = new List<uint>();
                foreach (string f in row["Formation"].Split(';'))
                    formations.Add(uint.Parse(f));
                scene.Shoals[uint.Parse(row["ShoalID"])] = formations;
                scene.Delays[uint.Parse(row["ShoalID"])] = double.Parse(row["Delay"], System.Globalization.CultureInfo.InvariantCulture);
                scene.Speeds[uint.Parse(row["ShoalID"])] = double.Parse(row["PerSpeed"], System.Globalization.CultureInfo.InvariantCulture);
            }
            foreach (Dictionary<string, string> row in readTable("tDictFormation"))
            {
                uint key = uint.Parse(row["FormationID"]) << 8 | uint.Parse(row["FormationIndex"]);
                Formations[key] = uint.Parse(row["FishID"]);
                PathStarts[key] = double.Parse(row["Per"], System.Globalization.CultureInfo.InvariantCulture);
            }
            foreach (Dictionary<string, string> row in readTable("tDictFish"))
            {
                FishInfo fish = new FishInfo { TypeId = uint.Parse(row["FishTypeID"]), Type = int.Parse(row["Type"]), BaseScore = uint.Parse(row["BaseScore"]), KillByBomb = row["KILLBYBOMB"] == "1" };
                Fish[fish.TypeId] = fish;
            }
            foreach (Dictionary<string, string> row in readTable("tDictGun"))
                Guns[uint.Parse(row["Gun_ID"])] = uint.Parse(row["Gun_level"]);
            Dictionary<string, Dictionary<string, string>> rewards = new Dictionary<string, Dictionary<string, string>>();
            foreach (Dictionary<string, string> row in readTable("tDictReward"))
                rewards[row["REWARD_ID"]] = row;
            foreach (Dictionary<string, string> row in readTable("tDictActivity"))
            {
                if (row["ACT_TYPEID"] != "2")
                    continue;
                Dictionary<string, string> reward = rewards[row["REWARD_ID"]];
                OnlineGifts.Add(new GiftInfo { ActKey = uint.Parse(row["ACT_KEY"]), Seconds = uint.Parse(row["ACT_VALUE"]), Coin = long.Parse(reward["COIN_NUM"]), Ticket = long.Parse(reward["TICKET_NUM"]) });
            }
            OnlineGifts.Sort((a, b) => a.Seconds.CompareTo(b.Seconds));
        }

        public Room FindRoom(uint id)
        {
            foreach (Area area in Areas)
            {
                Room room = area.Rooms.Find(r => r.Id == id);
                if (room != null)
                    return room;
            }
            return null;
        }

        public SceneInfo FindScene(uint id)
        {
            return Scenes.Find(sc => sc.Id == id);
        }

        /// <summary>
        /// The fish a packed id stands for, when it swims in the room's scene and is not dead yet.
        /// </summary>
        public FishInfo LiveFish(Room room, uint packed)
        {
            SceneInfo scene = FindScene(room.SceneId);
            List<uint> formations;
            uint type;
            if (scene == null || room.Dead.Contains(packed) || !scene.Shoals.TryGetValue(packed >> 20, out formations)
                || !formations.Contains(packed >> 8 & 0xFFF) || !Formations.TryGetValue(packed & 0xFFFFF, out type))
                return null;
            return Fish[type];
        }

        /// <summary>
        /// The packed ids of the room's live fish that a bomb may kill and that swim on the screen
        /// that many seconds into the scene, as the client moves them: their shoal is out and they
        /// have not reached the end of their path (the part swum, Per plus PerSpeed a second, below 1).
        /// </summary>
        public List<uint> BombableFish(Room room, double seconds)
        {
            List<uint> list = new List<uint>();
            SceneInfo scene = FindScene(room.SceneId);
            foreach (KeyValuePair<uint, List<uint>> shoal in scene.Shoals)
            {
                double swum = seconds - scene.Delays[shoal.Key];
                if (swum < 0)
                    continue;
                foreach (KeyValuePair<uint, double> fish in PathStarts)
                {
                    uint packed = shoal.Key << 20 | fish.Key;
                    FishInfo info = LiveFish(room, packed);
                    if (fish.Value + swum * scene.Speeds[shoal.Key] < 1 && info != null && info.KillByBomb)
                        list.Add(packed);
                }
            }
            return list;
        }

        public uint GunLevel(uint gunId)
        {
            uint level;
            return Guns.TryGetValue(gunId, out level) ? level : 0;
        }
    }
}
