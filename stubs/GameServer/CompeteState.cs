// Part of the game-server stand-in: the scores the competition boards rank, and the sign-ups and
// claims that go with them.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class User
    {
        // Board id (a room, or a culture activity) -> day -> the user's best score on that day.
        public Dictionary<uint, Dictionary<DateTime, long>> Scores = new Dictionary<uint, Dictionary<DateTime, long>>();
        // "board:yyyyMMdd" of each day's rank reward the user has taken.
        public HashSet<string> RankRewards = new HashSet<string>();
        // Match results the user has had (PvP and challenge rooms).
        public int MatchesPlayed;
        // "activity:row" of each operating activity row the user has claimed.
        public HashSet<string> ActivityClaims = new HashSet<string>();
        // "room:yyyyMMdd" -> the games the user has entered in that challenge room that day.
        public Dictionary<string, int> ChallengeEntries = new Dictionary<string, int>();
        // The game the user plays in a match room, null outside one.
        public MatchGame Match;

        public long ScoreOn(uint board, DateTime day)
        {
            Dictionary<DateTime, long> days;
            long score;
            if (Scores.TryGetValue(board, out days) && days.TryGetValue(day.Date, out score))
                return score;
            return 0;
        }

        public long ScoreOnAnyDay(uint board)
        {
            Dictionary<DateTime, long> days;
            long best = 0;
            if (Scores.TryGetValue(board, out days))
            {
                foreach (long score in days.Values)
                    best = Math.Max(best, score);
            }
            return best;
        }

        /// <summary>
        /// Keeps the day's best: a lower score than one already made that day changes nothing.
        /// </summary>
        public void AddScore(uint board, DateTime day, long score)
        {
            Dictionary<DateTime, long> days;
            if (!Scores.TryGetValue(board, out days))
            {
                days = new Dictionary<DateTime, long>();
                Scores[board] = days;
            }
            long old;
            if (!days.TryGetValue(day.Date, out old) || score > old)
                days[day.Date] = score;
        }
    }

    /// <summary>
    /// One row of an operating activity: a target the user's progress is measured against, and
    /// the tDictReward row it pays.
    /// </summary>
    public class ActivityTask
    {
        public uint DataId;
        // 1 a plain task, 2 a fish to catch (Target "fishId:count").
        public uint Type = 1;
        public string Note = string.Empty;
        public long Target;
        public uint RewardId;
        public Func<User, long> Progress;
    }

    public class OperateActivity
    {
        public uint Id;
        // ActivityList.type: 21 a recharge activity, 22 a fishing one (the client's own sprites).
        public uint Type;
        public uint Priority;
        public string Title = string.Empty;
        public string Rule = string.Empty;
        public DateTime Begin;
        public DateTime End;
        public List<ActivityTask> Tasks = new List<ActivityTask>();
    }

    public enum Currency
    {
        Gold,
        Diamond,
        Ticket,
    }

    /// <summary>
    /// What entering a match room (PvP, challenge) or signing up for a score match costs.
    /// </summary>
    public class MatchFee
    {
        public Currency Currency;
        public uint Num;
    }

    /// <summary>
    /// A user's game in a match room (PvP, flag 1; challenge, flag 2): it lasts until End, and what
    /// the user catches meanwhile is its score.
    /// </summary>
    public class MatchGame
    {
        public uint RoomId;
        public byte Flag;
        public DateTime End;
        public long Score;
    }

    /// <summary>
    /// One run of a score match room: open for sign-up until Start, played in the room's normal
    /// room (its NOTE) until End.
    /// </summary>
    public class JoySchedule
    {
        public int Id;
        public uint RoomId;
        public DateTime Start;
        public DateTime End;
        public int MaxNum = 50;
        public List<uint> Signed = new List<uint>();
        // uin -> what the user has scored in this run.
        public Dictionary<uint, long> Scores = new Dictionary<uint, long>();
        // Whether the start and the end notices have gone out.
        public bool Started;
        public bool Ended;
    }

    public partial class GameState
    {
        // The culture activity the spring festival board ranks (EntityDef.CULTURE_ACTIVITY_ID).
        public const uint SPRING_FESTIVAL = 3;

        // A score match opens for sign-up this long before it starts, and runs this long.
        public double JoySignupSeconds = 60;
        public double JoyMatchSeconds = 180;
        public List<JoySchedule> JoySchedules = new List<JoySchedule>();
        int _lastScheduleId;
        // A game in a match room lasts this long; a challenge room lets a user in this often a day.
        public double MatchSeconds = 180;
        public int ChallengeEntriesPerDay = 3;

        public Dictionary<uint, MatchFee> Fees = new Dictionary<uint, MatchFee>
        {
            { 201, new MatchFee { Currency = Currency.Gold, Num = 1000 } },
            { 202, new MatchFee { Currency = Currency.Ticket, Num = 5 } },
            { 203, new MatchFee { Currency = Currency.Gold, Num = 2000 } },
            { 601, new MatchFee { Currency = Currency.Diamond, Num = 0 } },
            { 602, new MatchFee { Currency = Currency.Diamond, Num = 10 } },
        };

        public MatchFee FeeOf(uint roomId)
        {
            MatchFee fee;
            return Fees.TryGetValue(roomId, out fee) ? fee : new MatchFee();
        }

        public static long Balance(User user, Currency currency)
        {
            return currency == Currency.Gold ? user.Coin : currency == Currency.Diamond ? user.Money : user.Ticket;
        }

        public static void Take(User user, MatchFee fee)
        {
            if (fee.Currency == Currency.Gold)
                user.Coin -= fee.Num;
            else if (fee.Currency == Currency.Diamond)
                user.Money -= fee.Num;
            else
                user.Ticket -= fee.Num;
        }

        /// <summary>
        /// The room's run that has not ended; when there is none a new one opens for sign-up now.
        /// </summary>
        public JoySchedule CurrentSchedule(uint roomId, DateTime now)
        {
            JoySchedule schedule = JoySchedules.Find(j => j.RoomId == roomId && now < j.End);
            if (schedule == null)
            {
                schedule = new JoySchedule { Id = ++_lastScheduleId, RoomId = roomId, Start = now.AddSeconds(JoySignupSeconds) };
                schedule.End = schedule.Start.AddSeconds(JoyMatchSeconds);
                JoySchedules.Add(schedule);
            }
            return schedule;
        }

        /// <summary>
        /// What a catch scores for the competitions: the game the user plays in a match room, the
        /// day's board of an athletic room (flag 4) or, in an ordinary room, the spring festival's
        /// board, and the running score match the user is signed up for when caught in its normal
        /// room.
        /// </summary>
        public void AddCatch(uint uin, uint roomId, long score)
        {
            User user = FindUser(uin);
            if (user == null)
                return;
            if (user.Match != null && user.Match.RoomId == roomId)
                user.Match.Score += score;
            byte flag = FindRoom(roomId).Flag;
            uint board = flag == 4 ? roomId : flag == 0 ? SPRING_FESTIVAL : 0;
            if (board != 0)
                user.AddScore(board, Clock(), user.ScoreOn(board, Clock()) + score);
            DateTime now = DateTime.Now;
            JoySchedule schedule = SignedSchedule(uin, now);
            if (schedule != null && now >= schedule.Start && NoteOf(schedule.RoomId) == roomId)
                schedule.Scores[uin] += score;
        }

        /// <summary>
        /// The run of a score match the user is signed up for and that has not ended.
        /// </summary>
        public JoySchedule SignedSchedule(uint uin, DateTime now)
        {
            return JoySchedules.Find(j => now < j.End && j.Signed.Contains(uin));
        }

        public List<OperateActivity> Activities = DefaultActivities();
        List<Dictionary<string, string>> _rewards;
        Dictionary<uint, uint> _notes;

        static List<OperateActivity> DefaultActivities()
        {
            DateTime monday = DateTime.Today.AddDays(-(((int)DateTime.Today.DayOfWeek + 6) % 7));
            OperateActivity recharge = new OperateActivity
            {
                Id = 1, Type = 21, Priority = 2, Title = "Recharge Gift", Begin = monday, End = monday.AddDays(7),
                Rule = "Recharge during the week; each total reached pays its gift once."
            };
            recharge.Tasks.Add(new ActivityTask { DataId = 1, Note = "Recharge 6 in total", Target = 6, RewardId = 13, Progress = u => u.TotalRecharge });
            recharge.Tasks.Add(new ActivityTask { DataId = 2, Note = "Recharge 30 in total", Target = 30, RewardId = 14, Progress = u => u.TotalRecharge });
            OperateActivity week = new OperateActivity
            {
                Id = 2, Type = 22, Priority = 1, Title = "Fishing Week", Begin = monday, End = monday.AddDays(7),
                Rule = "Log in, check in and play the matches of the week; each task done pays its gift once."
            };
            // Every user the server holds has logged in.
            week.Tasks.Add(new ActivityTask { DataId = 1, Note = "Log in during the week", Target = 1, RewardId = 11, Progress = u => 1 });
            week.Tasks.Add(new ActivityTask { DataId = 2, Note = "Check in 3 days", Target = 3, RewardId = 15, Progress = u => u.SignInDays.Count });
            week.Tasks.Add(new ActivityTask { DataId = 3, Note = "Finish 1 match", Target = 1, RewardId = 12, Progress = u => u.MatchesPlayed });
            // The share page has no rows.
            OperateActivity share = new OperateActivity { Id = 3, Type = 2, Title = "Invite Friends", Begin = monday, End = monday.AddDays(7) };
            // The CD-key page has none either.
            OperateActivity cdKey = new OperateActivity { Id = 4, Type = 5, Title = "Redeem Code", Begin = monday, End = monday.AddDays(7) };
            return new List<OperateActivity> { recharge, week, share, cdKey };
        }

        /// <summary>
        /// 1 done and not yet claimed, 2 not done, 3 claimed.
        /// </summary>
        public static uint TaskStatus(User user, OperateActivity activity, ActivityTask task)
        {
            if (user.ActivityClaims.Contains(activity.Id + ":" + task.DataId))
                return 3;
            return task.Progress(user) >= task.Target ? 1u : 2u;
        }

        public Dictionary<string, string> FindReward(uint rewardId)
        {
            return Rewards().Find(r => r["REWARD_ID"] == rewardId.ToString());
        }

        /// <summary>
        /// The tDictReward row of the room whose RANKINGS "from;to" holds the rank (to -1: and
        /// every rank below).
        /// </summary>
        public Dictionary<string, string> FindRankReward(uint roomId, int rank)
        {
            return Rewards().Find(r =>
            {
                string[] span = r["RANKINGS"].Split(';');
                int from = int.Parse(span[0]);
                int to = int.Parse(span[1]);
                return r["ROOM_ID"] == roomId.ToString() && rank >= from && (to == -1 || rank <= to);
            });
        }

        /// <summary>
        /// Adds the row's coins and tickets to the user.
        /// </summary>
        public static void Pay(User user, Dictionary<string, string> reward)
        {
            user.Coin += long.Parse(reward["COIN_NUM"]);
            user.Ticket += long.Parse(reward["TICKET_NUM"]);
        }

        /// <summary>
        /// tDictRoom's NOTE of the room: the normal room a score match is played in.
        /// </summary>
        public uint NoteOf(uint roomId)
        {
            if (_notes == null)
            {
                _notes = new Dictionary<uint, uint>();
                foreach (Dictionary<string, string> row in readTable("tDictRoom"))
                    _notes[uint.Parse(row["ROOM_ID"])] = uint.Parse(row["NOTE"]);
            }
            uint note;
            return _notes.TryGetValue(roomId, out note) ? note : 0;
        }

        List<Dictionary<string, string>> Rewards()
        {
            if (_rewards == null)
                _rewards = readTable("tDictReward");
            return _rewards;
        }

        /// <summary>
        /// The users with a score above 0, best first, ties by the lower uin; a user's rank is the
        /// place in this list plus one.
        /// </summary>
        public List<KeyValuePair<User, long>> Ranking(Func<User, long> score)
        {
            return Ranking(Users.Values, score, true);
        }

        /// <summary>
        /// The given users best first, ties by the lower uin; with scoredOnly those at 0 are left out.
        /// </summary>
        public static List<KeyValuePair<User, long>> Ranking(IEnumerable<User> users, Func<User, long> score, bool scoredOnly)
        {
            List<KeyValuePair<User, long>> list = new List<KeyValuePair<User, long>>();
            foreach (User user in users)
            {
                long value = score(user);
                if (value > 0 || !scoredOnly)
                    list.Add(new KeyValuePair<User, long>(user, value));
            }
            list.Sort((a, b) => a.Value != b.Value ? b.Value.CompareTo(a.Value) : a.Key.Uin.CompareTo(b.Key.Uin));
            return list;
        }

        /// <summary>
        /// The user's place in the ranking, 1 for the best; 0 when unranked or below the first max.
        /// </summary>
        public static int RankOf(List<KeyValuePair<User, long>> ranking, uint uin, int max)
        {
            int index = ranking.FindIndex(p => p.Key.Uin == uin);
            return index < 0 || index >= max ? 0 : index + 1;
        }
    }
}
