// Part of the game-server stand-in: the leaderboards, the match rooms (PvP, challenge, athletic),
// the score match, the activity ranks and the operating activities.
using System;
using System.Collections.Generic;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        // The coin and ticket boards list this many; a user further down is told rank 0.
        const int LEADERBOARD_SIZE = 50;
        // The athletic and activity boards list this many (the client's AthleticRank.maxRank).
        const int ARENA_BOARD_SIZE = 20;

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
            DateTime day = DateTime.Today.AddDays(req.date_flag == 1 ? 0 : -1);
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
            DateTime yesterday = DateTime.Today.AddDays(-1);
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

        /// <summary>
        /// Every activity's title and run, and each of its rows with the user's progress and status.
        /// </summary>
        void onQueryOperateActivity(Session s, byte[] frame)
        {
            QueryOperateActivityRequest req = new QueryOperateActivityRequest(frame);
            QueryOperateActivityRespone msg = new QueryOperateActivityRespone();
            User user = State.FindUser(req.uin);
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
            s.Send(msg);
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

        // The client takes its coins and tickets from this push (HallManager._recUserInfo).
        static void sendCurrency(Session s, User user)
        {
            UserCurrencyRespone msg = new UserCurrencyRespone();
            msg.uin = user.Uin;
            msg.money = (uint)user.Money;
            msg.coin = (uint)user.Coin;
            msg.ticket = (uint)user.Ticket;
            msg.trumpet = user.Trumpet;
            s.Send(msg);
        }
    }
}
