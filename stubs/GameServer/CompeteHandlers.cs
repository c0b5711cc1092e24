// Part of the game-server stand-in: the leaderboards, the match rooms (PvP, challenge, athletic),
// the score match, the activity ranks and the operating activities.
using System;
using System.Collections.Generic;
using System.Threading;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        // The coin and ticket boards list this many; a user further down is told rank 0.
        const int LEADERBOARD_SIZE = 50;
        // The athletic and activity boards list this many (the client's AthleticRank.maxRank).
        const int ARENA_BOARD_SIZE = 20;
        // protoRoomStatusRequest.roomFlag is the client's InfoType: 0 the score match, 1 PvP.
        static readonly byte[] INFO_TYPE_ROOM_FLAG = { 6, 1 };

        // Sends the start and end notices of the score matches (and ends the match rooms' games).
        Timer _competeTimer;

        void registerCompete()
        {
            _handlers[10081] = onCoinRank;
            _handlers[10082] = onTicketRank;
            _handlers[10099] = onArenaRank;
            _handlers[10093] = onArenaReward;
            _handlers[10365] = onActivityList;
            _handlers[10360] = onQueryOperateActivity;
            _handlers[10361] = onGetOperateActivity;
            _handlers[10362] = onRuleOperateActivity;
            _handlers[10347] = onRoomStatus;
            _handlers[10320] = onTalentLook;
            _handlers[10321] = onTalentSignup;
            _handlers[10322] = onTalentRank;
            _handlers[10316] = onUserCompetInfo;
            _handlers[10317] = onCompetRank;
            _handlers[10318] = onCompetTopThree;
            _handlers[10073] = onUserRank;
            _handlers[10072] = onAllRank;
            // Entering and leaving a match room (flags 1 and 2) wraps the fishing rooms' handlers,
            // so registerRoom comes first; other rooms go to those handlers alone.
            Action<Session, byte[]> intoRoom = _handlers.GetValueOrDefault(10002u);
            Action<Session, byte[]> outOfRoom = _handlers.GetValueOrDefault(10003u);
            _handlers[10002] = (s, f) => { if (!onIntoMatchRoom(s, f)) passOn(intoRoom, 10002, s, f); };
            _handlers[10003] = (s, f) => { if (!onOutOfMatchRoom(s, f, outOfRoom)) passOn(outOfRoom, 10003, s, f); };
        }

        static void passOn(Action<Session, byte[]> handler, uint id, Session s, byte[] frame)
        {
            if (handler != null)
                handler(s, frame);
            else
                Log("no answer for " + id + " " + NameOf(id) + " outside a match room");
        }

        void onCoinRank(Session s, byte[] frame)
        {
            CoinRankRequest req = new CoinRankRequest(frame);
            CoinRankRespone msg = new CoinRankRespone();
            List<KeyValuePair<User, long>> ranking = State.Ranking(u => u.Coin);
            msg.rank = (uint)GameState.RankOf(ranking, req.uin, LEADERBOARD_SIZE);
            fillRankInfo(ranking, msg.rank_list);
            s.Send(msg);
        }

        void onTicketRank(Session s, byte[] frame)
        {
            TicketRankRequest req = new TicketRankRequest(frame);
            TicketRankRespone msg = new TicketRankRespone();
            List<KeyValuePair<User, long>> ranking = State.Ranking(u => u.Ticket);
            msg.rank = (uint)GameState.RankOf(ranking, req.uin, LEADERBOARD_SIZE);
            fillRankInfo(ranking, msg.rank_list);
            s.Send(msg);
        }

        static void fillRankInfo(List<KeyValuePair<User, long>> ranking, List<RankInfo> list)
        {
            for (int i = 0; i < ranking.Count && i < LEADERBOARD_SIZE; i++)
            {
                RankInfo info = new RankInfo();
                info.uin = ranking[i].Key.Uin;
                info.rank = (uint)(i + 1);
                info.score = (uint)ranking[i].Value;
                info.nick = ranking[i].Key.Nick;
                list.Add(info);
            }
        }

        /// <summary>
        /// An athletic room's board of the day date_flag names: 1 today, 0 yesterday, as the
        /// client's panel asks (its claim button sits on the 0 board, which only a finished day
        /// can pay). The spring festival activity has one board for its whole run.
        /// </summary>
        void onArenaRank(Session s, byte[] frame)
        {
            ArenaRankRequestNew req = new ArenaRankRequestNew(frame);
            ArenaRankResponeNew msg = new ArenaRankResponeNew();
            msg.date_flag = req.date_flag;
            DateTime day = State.Clock().Date.AddDays(req.date_flag == 1 ? 0 : -1);
            List<KeyValuePair<User, long>> ranking = req.room_id == GameState.SPRING_FESTIVAL
                ? State.Ranking(u => u.ScoreOnAnyDay(req.room_id))
                : State.Ranking(u => u.ScoreOn(req.room_id, day));
            msg.rank = GameState.RankOf(ranking, req.uin, int.MaxValue);
            msg.score = msg.rank > 0 ? ranking[msg.rank - 1].Value : 0;
            fillRankInfoVip(ranking, msg.rank_list, ARENA_BOARD_SIZE);
            if (req.date_flag == 0 && req.room_id != GameState.SPRING_FESTIVAL)
            {
                User user = State.FindUser(req.uin);
                if (user != null && user.RankRewards.Contains(rewardKey(req.room_id, day)))
                    msg.reward_flag = 2;
                else if (msg.rank > 0 && State.FindRankReward(req.room_id, msg.rank) != null)
                    msg.reward_flag = 1;
            }
            s.Send(msg);
        }

        /// <summary>
        /// Pays the reward of the user's rank on yesterday's board of the room, once; reward_id 0
        /// when there is none to take.
        /// </summary>
        void onArenaReward(Session s, byte[] frame)
        {
            ArenaRewardRequest req = new ArenaRewardRequest(frame);
            ArenaRewardRespone msg = new ArenaRewardRespone();
            User user = State.FindUser(req.uin);
            DateTime yesterday = State.Clock().Date.AddDays(-1);
            string key = rewardKey(req.room_id, yesterday);
            if (user != null && !user.RankRewards.Contains(key))
            {
                List<KeyValuePair<User, long>> ranking = State.Ranking(u => u.ScoreOn(req.room_id, yesterday));
                int rank = GameState.RankOf(ranking, user.Uin, int.MaxValue);
                Dictionary<string, string> reward = rank > 0 ? State.FindRankReward(req.room_id, rank) : null;
                if (reward != null)
                {
                    GameState.Pay(user, reward);
                    user.RankRewards.Add(key);
                    msg.reward_id = uint.Parse(reward["REWARD_ID"]);
                    sendCurrency(s, user);
                }
            }
            s.Send(msg);
        }

        static string rewardKey(uint board, DateTime day)
        {
            return board + ":" + day.ToString("yyyyMMdd");
        }

        void onActivityList(Session s, byte[] frame)
        {
            ActivityListRespone msg = new ActivityListRespone();
            foreach (OperateActivity activity in State.Activities)
            {
                ActivityList item = new ActivityList();
                item.type = activity.Type;
                item.type_id = activity.Id;
                item.priority = activity.Priority;
                item.title = activity.Title;
                msg.acti_list.Add(item);
            }
            s.Send(msg);
        }

        void onQueryOperateActivity(Session s, byte[] frame)
        {
            QueryOperateActivityRequest req = new QueryOperateActivityRequest(frame);
            s.Send(operateActivities(State.FindUser(req.uin)));
        }

        /// <summary>
        /// Every activity's title and run, and each of its rows with the user's progress and status.
        /// </summary>
        QueryOperateActivityRespone operateActivities(User user)
        {
            QueryOperateActivityRespone msg = new QueryOperateActivityRespone();
            foreach (OperateActivity activity in State.Activities)
            {
                OperateActivityTitle title = new OperateActivityTitle();
                title.acti_id = activity.Id;
                title.begin_time = (uint)new DateTimeOffset(activity.Begin).ToUnixTimeSeconds();
                title.end_time = (uint)new DateTimeOffset(activity.End).ToUnixTimeSeconds();
                title.title = activity.Title;
                msg.title_list.Add(title);
                if (user == null)
                    continue;
                foreach (ActivityTask task in activity.Tasks)
                {
                    OperateActivityData data = new OperateActivityData();
                    data.acti_id = activity.Id;
                    data.data_id = task.DataId;
                    data.type = task.Type;
                    data.status = GameState.TaskStatus(user, activity, task);
                    data.reward_id = task.RewardId;
                    data.note = task.Note;
                    data.complete_value = Math.Min(task.Progress(user), task.Target).ToString();
                    data.target_value = "0:" + task.Target;
                    msg.data_list.Add(data);
                }
            }
            return msg;
        }

        /// <summary>
        /// Pays a done row's reward once; result 1 for a row not done or already claimed.
        /// </summary>
        void onGetOperateActivity(Session s, byte[] frame)
        {
            GetOperateActivityRequest req = new GetOperateActivityRequest(frame);
            GetOperateActivityRespone msg = new GetOperateActivityRespone();
            msg.acti_id = req.acti_id;
            msg.data_id = req.data_id;
            msg.result = 1;
            User user = State.FindUser(req.uin);
            OperateActivity activity = State.Activities.Find(a => a.Id == req.acti_id);
            ActivityTask task = activity == null ? null : activity.Tasks.Find(t => t.DataId == req.data_id);
            if (user != null && task != null && GameState.TaskStatus(user, activity, task) == 1)
            {
                GameState.Pay(user, State.FindReward(task.RewardId));
                user.ActivityClaims.Add(activity.Id + ":" + task.DataId);
                msg.result = 0;
                sendCurrency(s, user);
            }
            s.Send(msg);
        }

        void onRuleOperateActivity(Session s, byte[] frame)
        {
            RuleOperateActivityRequest req = new RuleOperateActivityRequest(frame);
            RuleOperateActivityRespone msg = new RuleOperateActivityRespone();
            msg.acti_id = req.acti_id;
            OperateActivity activity = State.Activities.Find(a => a.Id == req.acti_id);
            if (activity != null)
                msg.text = activity.Rule;
            s.Send(msg);
        }

        static void fillRankInfoVip(List<KeyValuePair<User, long>> ranking, List<NewRankInfoVip> list, int max)
        {
            for (int i = 0; i < ranking.Count && i < max; i++)
            {
                NewRankInfoVip info = new NewRankInfoVip();
                info.uin = ranking[i].Key.Uin;
                info.score = ranking[i].Value;
                info.rank = i + 1;
                info.vip = ranking[i].Key.Vip;
                info.nick = ranking[i].Key.Nick;
                list.Add(info);
            }
        }

        /// <summary>
        /// Status 1 lets the user on to the score match (roomFlag 0) or PvP (1) window: the user
        /// carries at least the least any room of that kind asks (PUT_SCORE_MIN); 0 when not.
        /// </summary>
        void onRoomStatus(Session s, byte[] frame)
        {
            protoRoomStatusRequest req = new protoRoomStatusRequest(frame);
            protoRoomStatusRespone msg = new protoRoomStatusRespone();
            User user = State.FindUser(req.uin);
            byte flag = req.roomFlag >= 0 && req.roomFlag < INFO_TYPE_ROOM_FLAG.Length ? INFO_TYPE_ROOM_FLAG[req.roomFlag] : (byte)255;
            long least = long.MaxValue;
            foreach (Area area in State.Areas)
            {
                foreach (Room room in area.Rooms)
                {
                    if (room.Flag == flag)
                        least = Math.Min(least, room.MinCoin);
                }
            }
            msg.status = user != null && user.Coin >= least ? 1 : 0;
            s.Send(msg);
        }

        /// <summary>
        /// The room's current run: flag 2 open for sign-up with the seconds until it starts, flag 3
        /// running with the seconds until it ends (the window lets a signed-up user in only then).
        /// </summary>
        void onTalentLook(Session s, byte[] frame)
        {
            TalentLookRequest req = new TalentLookRequest(frame);
            TalentLookRespone msg = new TalentLookRespone();
            DateTime now = DateTime.Now;
            int before = State.JoySchedules.Count;
            JoySchedule schedule = State.CurrentSchedule(req.roomId, now);
            if (State.JoySchedules.Count != before)
                onScheduleOpened(schedule);
            MatchFee fee = State.FeeOf(req.roomId);
            msg.scheduleId = schedule.Id;
            msg.roomId = req.roomId;
            msg.uin = req.uin;
            msg.flag = now < schedule.Start ? 2 : 3;
            msg.time = (uint)Math.Ceiling(((now < schedule.Start ? schedule.Start : schedule.End) - now).TotalSeconds);
            msg.curNum = schedule.Signed.Count;
            msg.maxNum = schedule.MaxNum;
            // The match info shows 1 as diamonds, 2 gold, 3 tickets (GameInfoWin._setCostTypeSprite).
            msg.costType = fee.Currency == Currency.Diamond ? 1 : fee.Currency == Currency.Gold ? 2 : 3;
            msg.costNum = fee.Num;
            s.Send(msg);
        }

        /// <summary>
        /// Signs the user up for the run and takes the fee; the results are the ones
        /// JoyManager._recJoySignup words: -3 sign-up closed, -4 already signed up (for this or
        /// another run), -5 full, -1 / -2 / 2 too few diamonds / gold / tickets, 1 done.
        /// </summary>
        void onTalentSignup(Session s, byte[] frame)
        {
            TalentSignupRequest req = new TalentSignupRequest(frame);
            TalentSignupRespone msg = new TalentSignupRespone();
            DateTime now = DateTime.Now;
            msg.scheduleId = req.scheduleId;
            msg.roomId = req.roomId;
            msg.uin = req.uin;
            User user = State.FindUser(req.uin);
            JoySchedule schedule = State.JoySchedules.Find(j => j.Id == req.scheduleId && j.RoomId == req.roomId);
            MatchFee fee = State.FeeOf(req.roomId);
            if (user == null || schedule == null || now >= schedule.Start)
                msg.result = -3;
            else if (State.SignedSchedule(user.Uin, now) != null)
                msg.result = -4;
            else if (schedule.Signed.Count >= schedule.MaxNum)
                msg.result = -5;
            else if (GameState.Balance(user, fee.Currency) < fee.Num)
                msg.result = fee.Currency == Currency.Diamond ? -1 : fee.Currency == Currency.Gold ? -2 : 2;
            else
            {
                GameState.Take(user, fee);
                schedule.Signed.Add(user.Uin);
                schedule.Scores[user.Uin] = 0;
                msg.result = 1;
                sendCurrency(s, user);
                ensureCompeteTimer();
            }
            s.Send(msg);
        }

        /// <summary>
        /// The run's signed-up users by what they scored in it.
        /// </summary>
        void onTalentRank(Session s, byte[] frame)
        {
            TalentRankRequest req = new TalentRankRequest(frame);
            TalentRankRespone msg = new TalentRankRespone();
            msg.uin = req.uin;
            JoySchedule schedule = State.JoySchedules.Find(j => j.Id == req.scheduleId);
            if (schedule != null)
            {
                List<User> users = schedule.Signed.ConvertAll(uin => State.FindUser(uin));
                fillRankInfoVip(GameState.Ranking(users, u => schedule.Scores[u.Uin], false), msg.rankList, int.MaxValue);
            }
            s.Send(msg);
        }

        // Users in a game hear that a run is open for sign-up (uin 0: not their own record).
        void onScheduleOpened(JoySchedule schedule)
        {
            foreach (Session session in onlineSessions())
                session.Send(rankStatus(schedule, 0, 2, 0));
        }

        static TalentRankStatus rankStatus(JoySchedule schedule, uint uin, int result, double seconds)
        {
            TalentRankStatus msg = new TalentRankStatus();
            msg.scheduleId = schedule.Id;
            msg.roomId = schedule.RoomId;
            msg.uin = uin;
            msg.result = result;
            msg.time = (uint)Math.Max(0, Math.Ceiling(seconds));
            return msg;
        }

        void ensureCompeteTimer()
        {
            if (_competeTimer == null)
                _competeTimer = new Timer(t => { lock (State) { tickCompete(DateTime.Now); } }, null, 250, 250);
        }

        /// <summary>
        /// A match room's game that reaches its end sends its result. A score match run that
        /// reaches its start tells its users (3, with the seconds it lasts), and its end (4: the
        /// client then asks for the run's ranks).
        /// </summary>
        void tickCompete(DateTime now)
        {
            foreach (User user in State.Users.Values)
            {
                if (user.Match != null && now >= user.Match.End)
                    finishMatch(user, true);
            }
            foreach (JoySchedule schedule in State.JoySchedules)
            {
                if (!schedule.Started && now >= schedule.Start)
                {
                    schedule.Started = true;
                    foreach (uint uin in schedule.Signed)
                        sendTo(uin, rankStatus(schedule, uin, 3, (schedule.End - now).TotalSeconds));
                }
                if (!schedule.Ended && now >= schedule.End)
                {
                    schedule.Ended = true;
                    foreach (uint uin in schedule.Signed)
                        sendTo(uin, rankStatus(schedule, uin, 4, 0));
                }
            }
        }

        void sendTo(uint uin, MsgHead msg)
        {
            Session session = findSession(uin);
            if (session != null)
                session.Send(msg);
        }

        static bool isMatchRoom(Room room)
        {
            return room != null && (room.Flag == 1 || room.Flag == 2);
        }

        // The PvP window words costType 1 as gold, 2 as diamonds, 3 as tickets (PvPWindow._showChallengeNotify).
        static int pvpCostType(MatchFee fee)
        {
            return fee.Currency == Currency.Gold ? 1 : fee.Currency == Currency.Diamond ? 2 : 3;
        }

        List<KeyValuePair<User, long>> todaysBoard(uint roomId)
        {
            DateTime today = DateTime.Today;
            return State.Ranking(u => u.ScoreOn(roomId, today));
        }

        /// <summary>
        /// The room's fee, and the user's rank and best score on its board of the day.
        /// </summary>
        void onUserCompetInfo(Session s, byte[] frame)
        {
            UserCompetInfoRequest req = new UserCompetInfoRequest(frame);
            UserCompetInfoRespone msg = new UserCompetInfoRespone();
            MatchFee fee = State.FeeOf(req.roomId);
            msg.costType = pvpCostType(fee);
            msg.costNum = fee.Num;
            List<KeyValuePair<User, long>> board = todaysBoard(req.roomId);
            msg.rank = (uint)GameState.RankOf(board, req.uin, int.MaxValue);
            msg.maxScore = msg.rank > 0 ? (uint)board[(int)msg.rank - 1].Value : 0;
            s.Send(msg);
        }

        void onCompetRank(Session s, byte[] frame)
        {
            CompetRankRequest req = new CompetRankRequest(frame);
            CompetRankRespone msg = new CompetRankRespone();
            fillRankInfoVip(todaysBoard(req.roomId), msg.rankList, ARENA_BOARD_SIZE);
            s.Send(msg);
        }

        void onCompetTopThree(Session s, byte[] frame)
        {
            CompetTopThreeRequest req = new CompetTopThreeRequest(frame);
            CompetTopThreeRespone msg = new CompetTopThreeRespone();
            fillRankInfoVip(todaysBoard(req.roomId), msg.rankList, 3);
            s.Send(msg);
        }

        void onUserRank(Session s, byte[] frame)
        {
            UserRankRequest req = new UserRankRequest(frame);
            UserRankRespone msg = new UserRankRespone();
            List<KeyValuePair<User, long>> board = todaysBoard(req.room_id);
            msg.rank = (uint)GameState.RankOf(board, req.uin, int.MaxValue);
            msg.score = msg.rank > 0 ? (uint)board[(int)msg.rank - 1].Value : 0;
            s.Send(msg);
        }

        /// <summary>
        /// The room's board of the day; begin_time is when that board began (yyyyMMddHHmmss).
        /// </summary>
        void onAllRank(Session s, byte[] frame)
        {
            AllRankRequest req = new AllRankRequest(frame);
            AllRankRespone msg = new AllRankRespone();
            fillRankInfo(todaysBoard(req.room_id), msg.rank_list);
            foreach (RankInfo info in msg.rank_list)
                info.begin_time = DateTime.Today.ToString("yyyyMMddHHmmss");
            s.Send(msg);
        }

        /// <summary>
        /// A challenge cell's fee, the user's entries of the day and rank (the room list's own
        /// handler calls this for each room).
        /// </summary>
        void fillMatchRoom(RoomListData data, uint uin)
        {
            User user = State.FindUser(uin);
            if (data.room_flag != 1 && data.room_flag != 2)
                return;
            data.cur_cost = State.FeeOf(data.room_id).Num;
            data.maxchage_count = (uint)State.ChallengeEntriesPerDay;
            data.chage_count = user == null ? 0 : (uint)user.ChallengeEntries.GetValueOrDefault(entryKey(data.room_id));
            List<KeyValuePair<User, long>> board = todaysBoard(data.room_id);
            data.user_ranking = (uint)GameState.RankOf(board, uin, int.MaxValue);
            data.user_score = data.user_ranking > 0 ? (uint)board[(int)data.user_ranking - 1].Value : 0;
        }

        static string entryKey(uint roomId)
        {
            return rewardKey(roomId, DateTime.Today);
        }

        /// <summary>
        /// A match room lets the user in while it is open, the fee is there (gold on top of the
        /// room's own minimum) and, in a challenge room, an entry of the day is left; the fishing
        /// rooms then seat the user, and the game lasts MatchSeconds. The refusals are
        /// IntoGameRespone's: -5 too little gold (maxscore what it takes), -8 closed or no entry
        /// left, and the fishing rooms' own (full, VIP).
        /// </summary>
        bool onIntoMatchRoom(Session s, byte[] frame)
        {
            IntoGameRequest req = new IntoGameRequest(frame);
            Room room = State.FindRoom(req.room_id);
            User user = State.FindUser(req.uin);
            if (!isMatchRoom(room) || user == null)
                return false;
            IntoGameRespone refused = new IntoGameRespone();
            refused.room_id = room.Id;
            MatchFee fee = State.FeeOf(room.Id);
            long need = fee.Num + (fee.Currency == Currency.Gold ? room.MinCoin : 0);
            string time;
            uint left;
            if (!room.IsOpen(DateTime.Now, out time, out left) || user.Match != null
                || (room.Flag == 2 && user.ChallengeEntries.GetValueOrDefault(entryKey(room.Id)) >= State.ChallengeEntriesPerDay))
                refused.intoroom_flag = -8;
            else if (GameState.Balance(user, fee.Currency) < need)
            {
                refused.intoroom_flag = (short)(fee.Currency == Currency.Gold ? -5 : -8);
                refused.maxscore = (uint)need;
            }
            else
                refused.intoroom_flag = refusal(user, room, -1, out refused.maxscore);
            if (refused.intoroom_flag != 1)
            {
                s.Send(refused);
                Log("refused " + user.Uin + " entry to match room " + room.Id + " with " + refused.intoroom_flag);
                return true;
            }

            GameState.Take(user, fee);
            user.Match = new MatchGame { RoomId = room.Id, Flag = room.Flag, End = DateTime.Now.AddSeconds(State.MatchSeconds) };
            enterRoom(s, user, room, -1);
            if (room.Flag == 2)
                user.ChallengeEntries[entryKey(room.Id)] = user.ChallengeEntries.GetValueOrDefault(entryKey(room.Id)) + 1;
            sendCurrency(s, user);
            ensureCompeteTimer();
            Log(user.Uin + " plays in match room " + room.Id + " until " + user.Match.End.ToString("HH:mm:ss"));
            return true;
        }

        /// <summary>
        /// Leaving a match room ends the user's game there: after the fishing rooms have seen the
        /// user out, a PvP room (flag 1) sends its result, which the client waits for before it
        /// leaves; a challenge room's client has gone.
        /// </summary>
        bool onOutOfMatchRoom(Session s, byte[] frame, Action<Session, byte[]> outOfRoom)
        {
            OutGameRequest req = new OutGameRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null || user.Match == null)
                return false;
            passOn(outOfRoom, 10003, s, frame);
            finishMatch(user, user.Match.Flag == 1);
            return true;
        }

        /// <summary>
        /// Puts the game's score on the room's board of the day, sees the user out of the room
        /// and, when asked, sends the result: 110374 for a PvP room, 110026 for a challenge room.
        /// </summary>
        void finishMatch(User user, bool sendResult)
        {
            MatchGame game = user.Match;
            user.Match = null;
            user.AddScore(game.RoomId, DateTime.Today, game.Score);
            user.MatchesPlayed++;
            // The match moves the user's activity row of matches.
            sendTo(user.Uin, operateActivities(user));
            if (user.RoomId == game.RoomId)
                leaveRoom(user);
            Log("match in room " + game.RoomId + " of " + user.Uin + " ends with " + game.Score);
            if (!sendResult)
                return;
            uint rank = (uint)GameState.RankOf(todaysBoard(game.RoomId), user.Uin, int.MaxValue);
            MatchFee fee = State.FeeOf(game.RoomId);
            if (game.Flag == 1)
            {
                LeaveCompetRespone result = new LeaveCompetRespone();
                result.baseScore = (uint)game.Score;
                result.rank = rank;
                result.costType = pvpCostType(fee);
                result.costNum = fee.Num;
                sendTo(user.Uin, result);
            }
            else
            {
                OutCompetRespone result = new OutCompetRespone();
                result.score = (uint)game.Score;
                result.ranking = rank;
                result.cost = fee.Num;
                sendTo(user.Uin, result);
            }
        }
    }
}
