// Part of the game-server stand-in: the state of tasks, liveness, check-in and the gifts, and the
// tDictTask, tDictReward, tDictItem and tDictActivity rows they are computed from.
using System;
using System.Collections.Generic;
using FishStructs;

namespace GameServer
{
    public class TaskRow
    {
        public uint Id;
        // 1 daily, 2 challenge, 3 liveness.
        public int Style;
        // 3 is a liveness milestone, whose target is the points.
        public int TargetType;
        // "fishId:count" pairs, '|' between them.
        public string Target = string.Empty;
        // Seconds to finish it in once accepted, 0 for no limit.
        public uint Time;
        // The rooms (';' between them) whose catches count, empty for any room.
        public string Rooms = string.Empty;
        public int Reward;
        public int Liveness;
    }

    public class RewardRow
    {
        public int Id;
        public long Coin;
        public long Ticket;
        public long Diamond;
        // "itemId:count" per entry; "0" is none.
        public string[] Items = new string[0];
    }

    public class ActivityRow
    {
        public uint Key;
        // 1 seven-day gift, 3 sharp-time gift, 5 serial check-in, 6 total check-in.
        public uint Type;
        public uint Value;
        public int Reward;
        // "HHMMSS-HHMMSS" for a sharp-time gift.
        public string Time = string.Empty;
    }

    public partial class User
    {
        // Task id -> when the user accepted it.
        public Dictionary<uint, DateTime> TaskAccepted = new Dictionary<uint, DateTime>();
        // The liveness tasks' progress as the client reads it, "fishId:count".
        public Dictionary<uint, string> LivenessProgress = new Dictionary<uint, string>();
        // Liveness milestones and event tasks whose reward has been taken.
        public HashSet<uint> LivenessTaken = new HashSet<uint>();
        public HashSet<uint> EventTaken = new HashSet<uint>();
        // Seven-day gifts taken in this round of seven, and the day of the last one.
        public uint SevenGiftDays;
        public DateTime SevenGiftTaken;
        // Sharp-time gift key -> the day it was taken.
        public Dictionary<uint, DateTime> SharpTimeTaken = new Dictionary<uint, DateTime>();
        // Tickets a VIP's catches brought that the notice has not handed over yet, and the counted
        // coins toward the next ticket, in ten-thousandths.
        public uint VipFishTickets;
        public long VipFishCoins;
    }

    public partial class GameState
    {
        // The day and hour the gifts go by; a test may set it.
        public Func<DateTime> Clock = () => DateTime.Now;

        List<TaskRow> _taskRows;
        Dictionary<int, RewardRow> _rewardRows;
        List<ActivityRow> _activityRows;
        Dictionary<uint, Dictionary<string, string>> _itemRows;

        public List<TaskRow> TaskRows
        {
            get
            {
                if (_taskRows == null)
                {
                    _taskRows = new List<TaskRow>();
                    foreach (Dictionary<string, string> row in readTable("tDictTask"))
                    {
                        _taskRows.Add(new TaskRow
                        {
                            Id = uint.Parse(row["TASK_ID"]),
                            Style = int.Parse(row["STYLE"]),
                            TargetType = int.Parse(row["TARGET_TYPE"]),
                            Target = row["TARGET_VALUE"],
                            Time = uint.Parse(row["TASK_TIME"]),
                            Rooms = row["ROOM_IDS"],
                            Reward = int.Parse(row["REWARD"]),
                            Liveness = int.Parse(row["LIVENESS"])
                        });
                    }
                    _taskRows.Sort((a, b) => a.Id.CompareTo(b.Id));
                }
                return _taskRows;
            }
        }

        public Dictionary<int, RewardRow> RewardRows
        {
            get
            {
                if (_rewardRows == null)
                {
                    _rewardRows = new Dictionary<int, RewardRow>();
                    foreach (Dictionary<string, string> row in readTable("tDictReward"))
                    {
                        RewardRow reward = new RewardRow
                        {
                            Id = int.Parse(row["REWARD_ID"]),
                            Coin = long.Parse(row["COIN_NUM"]),
                            Ticket = long.Parse(row["TICKET_NUM"]),
                            Diamond = long.Parse(row["DIAMOND_NUM"]),
                            Items = row["ITEM_SETS"].Split(';')
                        };
                        _rewardRows[reward.Id] = reward;
                    }
                }
                return _rewardRows;
            }
        }

        public List<ActivityRow> ActivityRows
        {
            get
            {
                if (_activityRows == null)
                {
                    _activityRows = new List<ActivityRow>();
                    foreach (Dictionary<string, string> row in readTable("tDictActivity"))
                    {
                        _activityRows.Add(new ActivityRow
                        {
                            Key = uint.Parse(row["ACT_KEY"]),
                            Type = uint.Parse(row["ACT_TYPEID"]),
                            Value = uint.Parse(row["ACT_VALUE"]),
                            Reward = int.Parse(row["REWARD_ID"]),
                            Time = row["time"]
                        });
                    }
                }
                return _activityRows;
            }
        }

        Dictionary<uint, Dictionary<string, string>> itemRows
        {
            get
            {
                if (_itemRows == null)
                {
                    _itemRows = new Dictionary<uint, Dictionary<string, string>>();
                    foreach (Dictionary<string, string> row in readTable("tDictItem"))
                        _itemRows[uint.Parse(row["ITEM_TYPEID"])] = row;
                }
                return _itemRows;
            }
        }

        public TaskRow FindTask(uint id)
        {
            return TaskRows.Find(t => t.Id == id);
        }

        /// <summary>
        /// The user's daily and challenge task of the moment: the first of each style at first,
        /// the next one once it is done, none when all are; each with its status worked out from
        /// its progress and time.
        /// </summary>
        public List<TaskInfo> TasksOf(User user)
        {
            if (user.Tasks.Count == 0)
            {
                foreach (int style in new[] { 1, 2 })
                {
                    TaskRow first = TaskRows.Find(t => t.Style == style);
                    if (first != null)
                        user.Tasks.Add(new TaskInfo { task_id = first.Id, complete_value = startProgress(first.Target) });
                }
            }
            DateTime now = Clock();
            foreach (TaskInfo task in user.Tasks)
            {
                TaskRow row = FindTask(task.task_id);
                if (task.status != 1 && task.status != 2)
                    continue;
                if (reached(row.Target, task.complete_value))
                    task.status = 2;
                if (task.status != 1 || row.Time == 0)
                    continue;
                double used = (now - user.TaskAccepted[task.task_id]).TotalSeconds;
                task.remaining_time = used >= row.Time ? 0 : (uint)(row.Time - used);
                if (task.remaining_time == 0)
                    task.status = 4;
            }
            return user.Tasks;
        }

        /// <summary>
        /// Takes a task that has not been taken, or whose time ran out, afresh; false otherwise.
        /// </summary>
        public bool AcceptTask(User user, uint taskId)
        {
            TaskInfo task = TasksOf(user).Find(t => t.task_id == taskId);
            if (task == null || (task.status != 0 && task.status != 4))
                return false;
            TaskRow row = FindTask(taskId);
            task.status = 1;
            task.complete_value = startProgress(row.Target);
            task.remaining_time = row.Time;
            user.TaskAccepted[taskId] = Clock();
            return true;
        }

        /// <summary>
        /// Pays a finished task's reward and puts the next task of its style in its place; false
        /// when the task is not finished.
        /// </summary>
        public bool CompleteTask(User user, uint taskId)
        {
            List<TaskInfo> tasks = TasksOf(user);
            TaskInfo task = tasks.Find(t => t.task_id == taskId);
            if (task == null || task.status != 2)
                return false;
            TaskRow row = FindTask(taskId);
            Pay(user, row.Reward, 1);
            TaskRow next = TaskRows.Find(t => t.Style == row.Style && t.Id > row.Id);
            int at = tasks.IndexOf(task);
            tasks.RemoveAt(at);
            if (next != null)
                tasks.Insert(at, new TaskInfo { task_id = next.Id, complete_value = startProgress(next.Target) });
            return true;
        }

        /// <summary>
        /// Counts the fish caught (their tDictFish ids) toward the user's accepted tasks of the room
        /// and the liveness tasks. A VIP's coins caught turn into tickets at the VIP row's rates:
        /// VIP_Fish_conversion / 10000 of the coins count, a ticket for each VIP_Conversion_lottery.
        /// </summary>
        public void CountCatch(User user, uint roomId, List<uint> fishTypes, long score)
        {
            foreach (TaskInfo task in TasksOf(user))
            {
                TaskRow row = FindTask(task.task_id);
                if (task.status != 1 || (row.Rooms != string.Empty && Array.IndexOf(row.Rooms.Split(';'), roomId.ToString()) < 0))
                    continue;
                foreach (uint fish in fishTypes)
                    task.complete_value = addCatch(row.Target, task.complete_value, fish);
            }
            foreach (TaskRow row in TaskRows)
            {
                if (row.Style != 3 || row.TargetType == 3)
                    continue;
                foreach (uint fish in fishTypes)
                    user.LivenessProgress[row.Id] = addCatch(row.Target, livenessProgress(user, row), fish);
            }
            Dictionary<string, string> vip = VipRowOf(user);
            if (vip == null)
                return;
            long per = long.Parse(vip["VIP_Conversion_lottery"]) * 10000;
            user.VipFishCoins += score * long.Parse(vip["VIP_Fish_conversion"]);
            user.VipFishTickets += (uint)(user.VipFishCoins / per);
            user.VipFishCoins %= per;
        }

        /// <summary>
        /// The liveness tasks with their progress, then the milestones in table order with the
        /// points the finished tasks add up to.
        /// </summary>
        public List<TaskInfo> LivenessOf(User user)
        {
            List<TaskInfo> list = new List<TaskInfo>();
            int points = 0;
            foreach (TaskRow row in TaskRows)
            {
                if (row.Style != 3 || row.TargetType == 3)
                    continue;
                TaskInfo task = new TaskInfo { task_id = row.Id, complete_value = livenessProgress(user, row) };
                if (reached(row.Target, task.complete_value))
                {
                    task.status = 2;
                    points += row.Liveness;
                }
                list.Add(task);
            }
            foreach (TaskRow row in TaskRows)
            {
                if (row.Style != 3 || row.TargetType != 3)
                    continue;
                TaskInfo milestone = new TaskInfo { task_id = row.Id, complete_value = "0:" + points };
                if (reached(row.Target, milestone.complete_value))
                    milestone.status = user.LivenessTaken.Contains(row.Id) ? 3u : 2u;
                list.Add(milestone);
            }
            return list;
        }

        /// <summary>
        /// The liveness tasks again, as the activity screen's event tasks: a finished one is
        /// claimable (2) until its reward is taken (3).
        /// </summary>
        public List<TaskInfo> EventTasksOf(User user)
        {
            List<TaskInfo> list = LivenessOf(user).FindAll(t => FindTask(t.task_id).TargetType != 3);
            foreach (TaskInfo task in list)
            {
                if (task.status == 2 && user.EventTaken.Contains(task.task_id))
                    task.status = 3;
            }
            return list;
        }

        /// <summary>
        /// Adds the reward's coins, tickets and diamonds, times the percentage, and its items; the
        /// items of gold, ticket and diamond class count as their currency.
        /// </summary>
        public void Pay(User user, int rewardId, double times)
        {
            RewardRow reward;
            if (!RewardRows.TryGetValue(rewardId, out reward))
                return;
            user.Coin += (long)(reward.Coin * times);
            user.Ticket += (long)(reward.Ticket * times);
            user.Money += (long)(reward.Diamond * times);
            foreach (string set in reward.Items)
            {
                string[] pair = set.Split(':');
                if (pair.Length < 2)
                    continue;
                uint itemId = uint.Parse(pair[0]);
                uint count = uint.Parse(pair[1]);
                Dictionary<string, string> item = itemRows[itemId];
                long amount = long.Parse(item["ITEM_PARAM_0"]) * count;
                switch (item["ITEM_CLASS"])
                {
                    case "1":
                        user.Money += amount;
                        break;
                    case "2":
                        user.Coin += amount;
                        break;
                    case "3":
                        user.Ticket += amount;
                        break;
                    default:
                        PkgInfo held = user.Items.Find(p => p.item_typeid == itemId);
                        if (held == null)
                            user.Items.Add(new PkgInfo { item_id = itemId, item_typeid = itemId, num = count });
                        else
                            held.num += count;
                        break;
                }
            }
        }

        /// <summary>
        /// The VIP row of the user's level (VIP_ID, as the client looks it up), null below VIP 1.
        /// </summary>
        public Dictionary<string, string> VipRowOf(User user)
        {
            return readTable("tDictVip").Find(r => r["VIP_ID"] == user.Vip.ToString());
        }

        static string livenessProgress(User user, TaskRow row)
        {
            string value;
            if (user.LivenessProgress.TryGetValue(row.Id, out value))
                return value;
            return row.Target.Split(':')[0] + ":0";
        }

        // One "fishId:0" for each target, each followed by '|', as the task card reads it.
        static string startProgress(string target)
        {
            string value = string.Empty;
            foreach (string pair in target.Split('|'))
                value += pair.Split(':')[0] + ":0|";
            return value;
        }

        // One more of the fish in each progress entry that counts it, up to its target's count.
        static string addCatch(string target, string progress, uint fish)
        {
            string[] targets = target.Split('|');
            string[] done = progress.Split('|');
            for (int i = 0; i < targets.Length && i < done.Length; i++)
            {
                string[] pair = done[i].Split(':');
                if (pair[0] == fish.ToString() && int.Parse(pair[1]) < int.Parse(targets[i].Split(':')[1]))
                    done[i] = pair[0] + ":" + (int.Parse(pair[1]) + 1);
            }
            return string.Join("|", done);
        }

        // Whether every target's count is reached by the progress entry in the same place.
        static bool reached(string target, string progress)
        {
            string[] targets = target.Split('|');
            string[] done = progress.Split('|');
            for (int i = 0; i < targets.Length; i++)
            {
                if (i >= done.Length || done[i].Split(':').Length < 2)
                    return false;
                if (int.Parse(done[i].Split(':')[1]) < int.Parse(targets[i].Split(':')[1]))
                    return false;
            }
            return true;
        }
    }
}
