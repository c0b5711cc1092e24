// Part of the game-server stand-in: the fishing rooms. Entering and leaving, the tables and seats,
// the scene clock, shots and catches, guns and bullets, relief, the online gift, the double-power
// cannon and the challenge invites.
using System;
using System.Collections.Generic;
using System.Threading;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        // Rooms that ask for a VIP level (room id -> level).
        static readonly Dictionary<uint, uint> VIP_ROOMS = new Dictionary<uint, uint> { { 103, 1 } };
        // The table a room's four seats make up; every room here has one.
        const uint TABLE_ID = 1;

        Timer _roomClock;

        void registerRoom()
        {
            State.LoadFishTables();
            // Every room's clock runs from the server's start, through the scenes in turn.
            foreach (Area area in State.Areas)
            {
                foreach (Room room in area.Rooms)
                {
                    uint vip;
                    if (VIP_ROOMS.TryGetValue(room.Id, out vip))
                        room.MinVip = vip;
                    startScene(room, State.Scenes[0], DateTime.Now);
                }
            }
            _handlers[10002] = onIntoGame;
            _handlers[10024] = onFastIntoRoom;
            _handlers[10305] = onRoomTable;
            _handlers[10306] = onEnterSpecifySeat;
            _handlers[10003] = onOutGame;
            _handlers[10334] = onSyncScene;
            _handlers[10009] = onShoot;
            _handlers[10005] = onHitFish;
            _handlers[10008] = onChangeGun;
            _handlers[10007] = onChangeBullet;
            _handlers[10333] = onChangeSeat;
            _handlers[10041] = onAlmsInfo;
            _handlers[10042] = onAlms;
            _handlers[10014] = onOnlineTime;
            _handlers[10015] = onGetOnlineGift;
            _handlers[10033] = onDesignRoomInfo;
            _roomClock = new Timer(onRoomClock, null, 1000, 1000);
        }

        void onIntoGame(Session s, byte[] frame)
        {
            IntoGameRequest req = new IntoGameRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            enterRoom(s, user, State.FindRoom(req.room_id), -1);
        }

        /// <summary>
        /// Seats the user in the first room of the hall that lets them in; when none does, the
        /// first room's refusal is the answer.
        /// </summary>
        void onFastIntoRoom(Session s, byte[] frame)
        {
            FastIntoRoomRequest req = new FastIntoRoomRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            List<Room> rooms = State.FindArea(1).Rooms;
            uint maxscore;
            Room room = rooms.Find(r => refusal(user, r, -1, out maxscore) == 1) ?? rooms[0];
            enterRoom(s, user, room, -1);
        }

        void onRoomTable(Session s, byte[] frame)
        {
            RoomTableRequest req = new RoomTableRequest(frame);
            RoomTableRespone msg = new RoomTableRespone();
            Room room = State.FindRoom(req.roomId);
            if (room != null)
            {
                prune(room);
                List<PlayerInfo> players = new List<PlayerInfo>();
                for (int i = 0; i < room.Seats.Length; i++)
                {
                    User user = State.FindUser(room.Seats[i]);
                    if (user != null)
                        players.Add(new PlayerInfo { nick = user.Nick, coin = (uint)user.Coin, seatId = (byte)(i + 1) });
                }
                msg.table[(ushort)TABLE_ID] = players;
            }
            s.Send(msg);
        }

        /// <summary>
        /// result -1 is a seat someone holds; otherwise 0 and the user sits down there.
        /// </summary>
        void onEnterSpecifySeat(Session s, byte[] frame)
        {
            EnterSpecifySeatRequest req = new EnterSpecifySeatRequest(frame);
            EnterSpecifySeatRespone msg = new EnterSpecifySeatRespone();
            User user = State.FindUser(req.uin);
            Room room = State.FindRoom(req.roomId);
            if (user == null)
                return;
            int seat = req.seatId - 1;
            if (room != null)
                prune(room);
            if (room == null || req.tableId != TABLE_ID || seat < 0 || seat >= room.Seats.Length || (room.Seats[seat] != 0 && room.Seats[seat] != user.Uin))
            {
                msg.result = -1;
                s.Send(msg);
                return;
            }
            s.Send(msg);
            enterRoom(s, user, room, seat);
        }

        /// <summary>
        /// 1 lets the user in; otherwise the client's refusal: -6 a VIP level below the room's
        /// (maxscore the level), -5 fewer coins than the room's minimum (maxscore the minimum),
        /// -3 no free seat, 0 no such room.
        /// </summary>
        short refusal(User user, Room room, int seat, out uint maxscore)
        {
            maxscore = 0;
            if (room == null)
                return 0;
            if (user.Vip < room.MinVip)
            {
                maxscore = room.MinVip;
                return -6;
            }
            if (user.Coin < room.MinCoin)
            {
                maxscore = room.MinCoin;
                return -5;
            }
            prune(room);
            if (seat < 0 && user.RoomId != room.Id && Array.IndexOf(room.Seats, 0u) < 0)
                return -3;
            return 1;
        }

        /// <summary>
        /// Seats the user (at seat, or the first free one) and sends the entry: 110002 with every
        /// player, the scene with the time into it and the fish killed (110004), then the scene
        /// running (110010). The others hear of the newcomer (110006).
        /// </summary>
        void enterRoom(Session s, User user, Room room, int seat)
        {
            IntoGameRespone msg = new IntoGameRespone();
            msg.intoroom_flag = refusal(user, room, seat, out msg.maxscore);
            if (msg.intoroom_flag != 1)
            {
                s.Send(msg);
                Log("refused " + user.Uin + " entry to room " + (room == null ? 0 : room.Id) + " with " + msg.intoroom_flag);
                return;
            }
            if (user.RoomId != 0 && (user.RoomId != room.Id || (seat >= 0 && seat != user.Seat)))
                leaveRoom(user);
            DateTime now = DateTime.Now;
            advance(room, now);
            if (user.RoomId != room.Id)
            {
                countRoomTime(user, now);
                user.Seat = seat >= 0 ? seat : Array.IndexOf(room.Seats, 0u);
                room.Seats[user.Seat] = user.Uin;
                user.RoomId = room.Id;
                user.GunId = uint.Parse(room.GunList.Split(';')[0]);
                user.Bullet = user.Coin;
            }

            msg.room_id = room.Id;
            msg.lefttime = user.Match == null ? 0 : (uint)Math.Ceiling((user.Match.End - now).TotalSeconds);
            foreach (uint uin in room.Seats)
            {
                if (uin != 0)
                    msg.userdata.Add(userData(State.FindUser(uin)));
            }
            s.Send(msg);
            s.Send(sceneMessage(room, now));
            s.Send(sceneState(room, now, 2));
            PlayerJoinRespone join = new PlayerJoinRespone();
            join.uin = user.Uin;
            join.name = user.Nick;
            join.seatid = (uint)user.Seat + 1;
            join.bullet = (uint)user.Bullet;
            join.gunid = (short)user.GunId;
            // The client reads the newcomer's VIP level from score.
            join.score = user.Vip;
            sendToRoom(room, join, user.Uin);
            if (room.Flag != 0)
                inviteToChallenge(user, room);
            Log("room " + room.Id + ": " + user.Uin + " sits at " + (user.Seat + 1) + ", scene " + room.SceneId);
        }

        GameUserData userData(User user)
        {
            GameUserData data = new GameUserData();
            data.uin = user.Uin;
            data.name = user.Nick;
            data.seatid = (uint)user.Seat + 1;
            data.bullet = (uint)user.Bullet;
            data.gunid = (byte)user.GunId;
            return data;
        }

        void onOutGame(Session s, byte[] frame)
        {
            OutGameRequest req = new OutGameRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            OutGameRespone msg = new OutGameRespone();
            msg.uin = user.Uin;
            s.Send(msg);
            leaveRoom(user);
            sendCurrency(s, user);
        }

        /// <summary>
        /// Frees the user's seat and tells the others (110003).
        /// </summary>
        void leaveRoom(User user)
        {
            Room room = State.FindRoom(user.RoomId);
            if (room == null)
                return;
            countRoomTime(user, DateTime.Now);
            room.Seats[user.Seat] = 0;
            user.RoomId = 0;
            user.Bullet = 0;
            user.DoubleUntil = DateTime.MinValue;
            OutGameRespone msg = new OutGameRespone();
            msg.uin = user.Uin;
            sendToRoom(room, msg, user.Uin);
            Log("room " + room.Id + ": " + user.Uin + " leaves");
        }

        // A seat whose player's connection is gone is free again.
        void prune(Room room)
        {
            foreach (uint uin in room.Seats)
            {
                if (uin != 0 && findSession(uin) == null)
                    leaveRoom(State.FindUser(uin));
            }
        }

        void onSyncScene(Session s, byte[] frame)
        {
            SyncSceneRequest req = new SyncSceneRequest(frame);
            Room room = State.FindRoom(req.roomId);
            if (room == null)
                return;
            DateTime now = DateTime.Now;
            advance(room, now);
            SyncSceneRespone msg = new SyncSceneRespone();
            msg.roomId = room.Id;
            msg.sceneId = room.SceneId;
            msg.status = 2;
            msg.usetime = useTime(room, now);
            foreach (uint id in room.Dead)
                msg.fishdata.Add(new FishStructs.FishData { fishid = id });
            s.Send(msg);
        }

        /// <summary>
        /// The shooter's client has fired and paid already; the shot is paid here too and shown
        /// to the other seats (110009), never back to the shooter. A shot the bullets do not
        /// cover is dropped, as the client drops it.
        /// </summary>
        void onShoot(Session s, byte[] frame)
        {
            ShootRequest req = new ShootRequest(frame);
            User user = State.FindUser(req.uin);
            Room room = user == null ? null : State.FindRoom(user.RoomId);
            if (room == null)
                return;
            uint level = State.GunLevel(user.GunId);
            if (user.Bullet < level)
                return;
            user.Bullet -= level;
            user.Coin -= level;
            ShootRespone msg = new ShootRespone();
            msg.uin = user.Uin;
            msg.order = req.order;
            msg.x = req.x;
            msg.y = req.y;
            sendToRoom(room, msg, user.Uin);
        }

        /// <summary>
        /// The net's fish, decided one by one: a live fish is caught with the chance 1 / BaseScore
        /// (always when BaseScore is 1 or less), so what a fish pays, BaseScore times the gun
        /// level, comes back on average as the shots at it cost. A caught type bomb takes the fish
        /// listed with it, a caught full-screen bomb every fish the net lists. Catches go to the
        /// whole room (110005); a catch of a boss fish brings the double-power cannon, during
        /// which catches pay twice. A miss gets no answer.
        /// A caught bomb fish (type 4) lists none: it takes every fish on the screen that a bomb
        /// may kill (tDictFish KILLBYBOMB).
        /// </summary>
        void onHitFish(Session s, byte[] frame)
        {
            HitFishRequest req = new HitFishRequest(frame);
            User user = State.FindUser(req.uin);
            Room room = user == null ? null : State.FindRoom(user.RoomId);
            if (room == null)
                return;
            List<uint> caught = new List<uint>();
            FishInfo screenBomb = State.LiveFish(room, req.fishscreendata);
            bool bombed = catches(room, req.fishscreendata, caught);
            // The bomb fish's blast falls as the full-screen bomb's does.
            if (bombed && screenBomb.Type == 4)
            {
                foreach (uint id in State.BombableFish(room, useTime(room, DateTime.Now) / 1000d))
                    req.fishdata.Add(new FishStructs.FishData { fishid = id });
            }
            bool allFall = bombed && (screenBomb.Type == 6 || screenBomb.Type == 4);
            foreach (FishStructs.FishData fish in req.fishdata)
            {
                if (allFall && State.LiveFish(room, fish.fishid) != null && !caught.Contains(fish.fishid))
                    caught.Add(fish.fishid);
                else
                    catches(room, fish.fishid, caught);
            }
            if (catches(room, req.fishtypedata, caught))
            {
                foreach (FishStructs.FishData fish in req.fishtypeid)
                {
                    if (State.LiveFish(room, fish.fishid) != null && !caught.Contains(fish.fishid))
                        caught.Add(fish.fishid);
                }
            }
            catches(room, req.fishbilldata, caught);
            if (caught.Count == 0)
                return;

            DateTime now = DateTime.Now;
            HitFishRespone msg = payCatch(room, user, caught, now);
            State.AddCatch(user.Uin, room.Id, msg.score);
            State.CountCatch(user, room.Id, caught.ConvertAll(id => State.LiveFish(room, id).TypeId), msg.score);
            sendToRoom(room, msg, 0);
            Log("room " + room.Id + ": " + user.Uin + " catches " + caught.Count + " fish for " + msg.score + ", now " + user.Coin);
            uint boss = caught.Find(id => State.LiveFish(room, id).Type == 2);
            room.Dead.AddRange(caught);
            if (boss != 0 && user.DoubleUntil <= now)
                startDouble(room, user, boss, now);
        }

        bool catches(Room room, uint packed, List<uint> caught)
        {
            FishInfo fish = State.LiveFish(room, packed);
            if (fish == null || caught.Contains(packed) || State.Luck.NextDouble() * fish.BaseScore >= 1)
                return false;
            caught.Add(packed);
            return true;
        }

        /// <summary>
        /// Each fish pays BaseScore times the gun level, twice that while the double-power cannon
        /// is up; the sum goes to the seat's bullets and the user's coins.
        /// </summary>
        HitFishRespone payCatch(Room room, User user, List<uint> caught, DateTime now)
        {
            HitFishRespone msg = new HitFishRespone();
            msg.uin = user.Uin;
            msg.gunid = user.GunId;
            uint times = State.GunLevel(user.GunId) * (user.DoubleUntil > now ? 2u : 1u);
            foreach (uint id in caught)
            {
                uint score = State.LiveFish(room, id).BaseScore * times;
                msg.fishdata.Add(new FishHitData { fishid = id, score = score });
                msg.score += score;
            }
            user.Bullet += msg.score;
            user.Coin += msg.score;
            return msg;
        }

        /// <summary>
        /// The reward flies from the boss fish to the gun (120002), then the cannon is up for
        /// DOUBLE_SECONDS (120001); the room clock ends it.
        /// </summary>
        void startDouble(Room room, User user, uint fish, DateTime now)
        {
            user.DoubleUntil = now.AddSeconds(GameState.DOUBLE_SECONDS);
            protoDoubleRewardReady ready = new protoDoubleRewardReady();
            ready.seatId = (short)(user.Seat + 1);
            ready.fishInsId = fish;
            sendToRoom(room, ready, 0);
            protoDoubleRewardNotice notice = new protoDoubleRewardNotice();
            notice.seatId = (short)(user.Seat + 1);
            notice.timeLeft = GameState.DOUBLE_SECONDS;
            sendToRoom(room, notice, 0);
        }

        void onChangeGun(Session s, byte[] frame)
        {
            ChangeGunRequest req = new ChangeGunRequest(frame);
            User user = State.FindUser(req.uin);
            Room room = user == null ? null : State.FindRoom(user.RoomId);
            if (room == null)
                return;
            if (Array.IndexOf(room.GunList.Split(';'), req.id.ToString()) >= 0)
                user.GunId = (uint)req.id;
            sendToRoom(room, playerInfo(user), 0);
        }

        /// <summary>
        /// Action 1 puts the room's PUT_SCORE_MIN more of the user's coins on the table (as many
        /// as there are), 2 takes as many back off it.
        /// </summary>
        void onChangeBullet(Session s, byte[] frame)
        {
            ChangeBulletRequest req = new ChangeBulletRequest(frame);
            User user = State.FindUser(req.uin);
            Room room = user == null ? null : State.FindRoom(user.RoomId);
            if (room == null)
                return;
            if (req.action == 1)
                user.Bullet = Math.Min(user.Coin, user.Bullet + room.MinCoin);
            else if (req.action == 2)
                user.Bullet = Math.Max(0, user.Bullet - room.MinCoin);
            sendToRoom(room, playerInfo(user), 0);
        }

        PlayerInfoChangeRespone playerInfo(User user)
        {
            PlayerInfoChangeRespone msg = new PlayerInfoChangeRespone();
            msg.uin = user.Uin;
            msg.bullet = (uint)user.Bullet;
            msg.gunid = user.GunId;
            return msg;
        }

        /// <summary>
        /// result 0 moves the user to the seat (seatId counted from 1); the others see them leave
        /// the old seat and join at the new one. Any other result: the seat is taken.
        /// </summary>
        void onChangeSeat(Session s, byte[] frame)
        {
            ChangeSeatRequest req = new ChangeSeatRequest(frame);
            User user = State.FindUser(req.uin);
            Room room = user == null ? null : State.FindRoom(user.RoomId);
            ChangeSeatRespone msg = new ChangeSeatRespone();
            msg.roomId = req.roomId;
            msg.tableId = req.tableId;
            msg.seatId = req.seatId;
            int seat = req.seatId - 1;
            if (room != null)
                prune(room);
            if (room == null || room.Id != req.roomId || seat < 0 || seat >= room.Seats.Length || room.Seats[seat] != 0)
            {
                msg.result = 1;
                s.Send(msg);
                return;
            }
            room.Seats[user.Seat] = 0;
            room.Seats[seat] = user.Uin;
            user.Seat = seat;
            s.Send(msg);
            Log("room " + room.Id + ": " + user.Uin + " moves to " + req.seatId);
            OutGameRespone left = new OutGameRespone();
            left.uin = user.Uin;
            sendToRoom(room, left, user.Uin);
            PlayerJoinRespone join = new PlayerJoinRespone();
            join.uin = user.Uin;
            join.name = user.Nick;
            join.seatid = req.seatId;
            join.bullet = (uint)user.Bullet;
            join.gunid = (short)user.GunId;
            join.score = user.Vip;
            sendToRoom(room, join, user.Uin);
        }

        /// <summary>
        /// alms is one more than the reliefs taken today, money what one relief gives.
        /// </summary>
        void onAlmsInfo(Session s, byte[] frame)
        {
            AccountALMSInfoRequest req = new AccountALMSInfoRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            AccountALMSInfoRespone msg = new AccountALMSInfoRespone();
            msg.alms = (uint)almsTaken(user) + 1;
            msg.money = (uint)GameState.ALMS_COINS;
            s.Send(msg);
        }

        /// <summary>
        /// A relief of ALMS_COINS, ALMS_PER_DAY times a day, only while the user holds fewer coins
        /// than the cheapest ordinary room asks to enter.
        /// </summary>
        void onAlms(Session s, byte[] frame)
        {
            AccountALMSRequest req = new AccountALMSRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            AccountALMSRespone msg = new AccountALMSRespone();
            uint least = uint.MaxValue;
            foreach (Room room in State.FindArea(1).Rooms)
                least = Math.Min(least, room.MinCoin);
            if (almsTaken(user) < GameState.ALMS_PER_DAY && user.Coin < least)
            {
                user.AlmsTaken++;
                user.Coin += GameState.ALMS_COINS;
                msg.money = (uint)GameState.ALMS_COINS;
                Log("relief for " + user.Uin + ", now " + user.Coin);
            }
            msg.alms = (uint)user.AlmsTaken;
            s.Send(msg);
            sendCurrency(s, user);
        }

        int almsTaken(User user)
        {
            if (user.AlmsDay != DateTime.Today)
            {
                user.AlmsDay = DateTime.Today;
                user.AlmsTaken = 0;
            }
            return user.AlmsTaken;
        }

        /// <summary>
        /// id is the act key of the next online gift (0 once all are taken), online_time the
        /// seconds spent in rooms today.
        /// </summary>
        void onOnlineTime(Session s, byte[] frame)
        {
            OnLineTimeRequest req = new OnLineTimeRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            OnLineTimeRespone msg = new OnLineTimeRespone();
            DateTime now = DateTime.Now;
            countRoomTime(user, now);
            msg.online_time = (uint)user.RoomSeconds;
            if (user.OnlineGifts < State.OnlineGifts.Count)
                msg.id = State.OnlineGifts[user.OnlineGifts].ActKey;
            s.Send(msg);
        }

        /// <summary>
        /// The next gift, once its time in rooms is reached, gives its reward's coins (on the seat
        /// too) and tickets; 110019 names the gift taken, 0 when none was.
        /// </summary>
        void onGetOnlineGift(Session s, byte[] frame)
        {
            GetOnLineGiftRequest req = new GetOnLineGiftRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            GiveOnLineGiftRespone msg = new GiveOnLineGiftRespone();
            countRoomTime(user, DateTime.Now);
            GiftInfo gift = user.OnlineGifts < State.OnlineGifts.Count ? State.OnlineGifts[user.OnlineGifts] : null;
            if (gift != null && gift.ActKey == req.id && user.RoomSeconds >= gift.Seconds)
            {
                user.OnlineGifts++;
                user.Coin += gift.Coin;
                user.Ticket += gift.Ticket;
                msg.id = gift.ActKey;
                Room room = State.FindRoom(user.RoomId);
                if (room != null)
                {
                    user.Bullet += gift.Coin;
                    sendToRoom(room, playerInfo(user), 0);
                }
            }
            s.Send(msg);
            sendCurrency(s, user);
        }

        // Adds the time in the room since SeatedAt to RoomSeconds; a new day starts the time and
        // the gifts afresh.
        void countRoomTime(User user, DateTime now)
        {
            if (user.RoomDay != now.Date)
            {
                user.RoomDay = now.Date;
                user.RoomSeconds = 0;
                user.OnlineGifts = 0;
                if (user.SeatedAt < now.Date)
                    user.SeatedAt = now.Date;
            }
            if (user.RoomId != 0)
                user.RoomSeconds += (now - user.SeatedAt).TotalSeconds;
            user.SeatedAt = now;
        }

        void onDesignRoomInfo(Session s, byte[] frame)
        {
            DesignRoomInfoRequest req = new DesignRoomInfoRequest(frame);
            DesignRoomInfoRespone msg = new DesignRoomInfoRespone();
            Room room = State.FindRoom(req.room_id);
            if (room != null)
            {
                prune(room);
                msg.room_id = room.Id;
                msg.room_name = room.Name;
                msg.room_flag = room.Flag;
                msg.online_numbers = (uint)Array.FindAll(room.Seats, uin => uin != 0).Length;
                msg.mincoin = room.MinCoin;
                msg.gunlist = room.GunList;
                string time;
                bool open = room.IsOpen(DateTime.Now, out time, out msg.lefttime);
                msg.openflag = open ? 0u : 1u;
                if (open)
                    msg.endtime = time;
                else
                    msg.nexttime = time;
                // The entry terms of a match room, as the room list gives them.
                RoomListData match = new RoomListData { room_id = room.Id, room_flag = room.Flag };
                fillMatchRoom(match, req.uin);
                msg.cur_cost = match.cur_cost;
                msg.maxchage_count = match.maxchage_count;
                msg.chage_count = match.chage_count;
                msg.user_ranking = match.user_ranking;
                msg.user_score = match.user_score;
            }
            s.Send(msg);
        }

        /// <summary>
        /// Someone took a seat in a challenge room: everyone fishing in an ordinary room is invited
        /// (110032) with the room's id.
        /// </summary>
        void inviteToChallenge(User user, Room room)
        {
            CompetBroadcastRespone msg = new CompetBroadcastRespone();
            msg.data = user.Nick + " > " + room.Name;
            msg.roomid = room.Id;
            foreach (Room other in State.FindArea(1).Rooms)
                sendToRoom(other, msg, user.Uin);
        }

        uint useTime(Room room, DateTime now)
        {
            return (uint)(now - room.SceneStart).TotalMilliseconds;
        }

        void startScene(Room room, SceneInfo scene, DateTime start)
        {
            room.SceneId = scene.Id;
            room.SceneStart = start;
            room.Dead.Clear();
        }

        SceneRespone sceneMessage(Room room, DateTime now)
        {
            SceneRespone msg = new SceneRespone();
            msg.sceneid = room.SceneId;
            msg.usetime = useTime(room, now);
            foreach (uint id in room.Dead)
                msg.fishdata.Add(new FishStructs.FishData { fishid = id });
            return msg;
        }

        SceneStateRespone sceneState(Room room, DateTime now, uint state)
        {
            SceneStateRespone msg = new SceneStateRespone();
            msg.sceneid = room.SceneId;
            msg.usetime = useTime(room, now);
            msg.state = state;
            return msg;
        }

        /// <summary>
        /// Moves the room's clock on: a scene that has run its TotalTime gives way to the next of
        /// tDictScene, and the players see the old one freeze (110010 state 1), the new one from
        /// its start (110004, time 0: a later time is taken for a join part way in) and run
        /// (110010 state 2).
        /// </summary>
        void advance(Room room, DateTime now)
        {
            SceneInfo scene = State.FindScene(room.SceneId);
            if (scene == null || (now - room.SceneStart).TotalSeconds < scene.TotalTime)
                return;
            SceneStateRespone freeze = sceneState(room, now, 1);
            while ((now - room.SceneStart).TotalSeconds >= scene.TotalTime)
            {
                DateTime start = room.SceneStart.AddSeconds(scene.TotalTime);
                scene = State.Scenes[(State.Scenes.IndexOf(scene) + 1) % State.Scenes.Count];
                startScene(room, scene, start);
            }
            if (Array.TrueForAll(room.Seats, uin => uin == 0))
                return;
            room.SceneStart = now;
            sendToRoom(room, freeze, 0);
            sendToRoom(room, sceneMessage(room, now), 0);
            sendToRoom(room, sceneState(room, now, 2), 0);
            Log("room " + room.Id + ": scene " + room.SceneId);
        }

        void onRoomClock(object unused)
        {
            // A stopped server keeps its state but no longer plays.
            if (_listener == null)
                return;
            lock (State)
            {
                DateTime now = DateTime.Now;
                foreach (Area area in State.Areas)
                {
                    foreach (Room room in area.Rooms)
                    {
                        prune(room);
                        if (Array.TrueForAll(room.Seats, uin => uin == 0))
                            continue;
                        advance(room, now);
                        foreach (uint uin in room.Seats)
                        {
                            User user = State.FindUser(uin);
                            if (user == null || user.DoubleUntil == DateTime.MinValue || user.DoubleUntil > now)
                                continue;
                            user.DoubleUntil = DateTime.MinValue;
                            protoDoubleRewardNotice end = new protoDoubleRewardNotice();
                            end.seatId = (short)(user.Seat + 1);
                            sendToRoom(room, end, 0);
                        }
                    }
                }
            }
        }

        void sendToRoom(Room room, MsgHead msg, uint except)
        {
            foreach (uint uin in room.Seats)
            {
                Session s = uin == 0 || uin == except ? null : findSession(uin);
                if (s != null)
                    s.Send(msg);
            }
        }
    }
}
