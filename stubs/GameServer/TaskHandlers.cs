// Part of the game-server stand-in: tasks, liveness rewards, the daily check-in, the seven-day and
// sharp-time gifts, the VIP ticket-fish notice and the activity screen's event tasks.
using System;
using System.Collections.Generic;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        // The reward of every day's check-in; the serial and total ones come from tDictActivity.
        const int SIGN_IN_REWARD = 1;

        void registerTasks()
        {
            _handlers[10058] = onAcceptTask;
            _handlers[10059] = onCompleteTask;
            _handlers[10345] = onQueryLiveness;
            _handlers[10346] = onGetLivenessGift;
            _handlers[10341] = onSignIn;
            _handlers[10012] = onSevenGift;
            _handlers[10013] = onGetSevenGift;
            _handlers[10046] = onQuerySharpTime;
            _handlers[10047] = onReceiveSharpTime;
            _handlers[10314] = onQueryVipFishReward;
            _handlers[10085] = onQueryEventTasks;
            _handlers[10086] = onCompleteEventTask;
        }

        void onAcceptTask(Session s, byte[] frame)
        {
            AcceptTaskRequest req = new AcceptTaskRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            if (!State.AcceptTask(user, req.task_id))
                Log("task " + req.task_id + " of " + user.Uin + " cannot be accepted now");
            TaskInfoRespone msg = new TaskInfoRespone();
            msg.task_list.AddRange(State.TasksOf(user));
            s.Send(msg);
        }

        void onCompleteTask(Session s, byte[] frame)
        {
            CompleteTaskRequest req = new CompleteTaskRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            if (State.CompleteTask(user, req.task_id))
                sendCurrency(s, user);
            else
                Log("task " + req.task_id + " of " + user.Uin + " is not finished");
            TaskInfoRespone msg = new TaskInfoRespone();
            msg.task_list.AddRange(State.TasksOf(user));
            s.Send(msg);
        }

        void onQueryLiveness(Session s, byte[] frame)
        {
            QueryLivenessTaskInfoRequest req = new QueryLivenessTaskInfoRequest(frame);
            QueryLivenessTaskInfoRespone msg = new QueryLivenessTaskInfoRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
                msg.task_list.AddRange(State.LivenessOf(user));
            s.Send(msg);
        }

        /// <summary>
        /// Result 1 with the milestone's reward when its points are reached and it is not yet
        /// taken, else 0.
        /// </summary>
        void onGetLivenessGift(Session s, byte[] frame)
        {
            GetLivenessGiftRequest req = new GetLivenessGiftRequest(frame);
            GetLivenessGiftRespone msg = new GetLivenessGiftRespone();
            User user = State.FindUser(req.uin);
            TaskInfo milestone = user == null ? null : State.LivenessOf(user).Find(t => t.task_id == req.task_id);
            TaskRow row = State.FindTask(req.task_id);
            if (milestone != null && row.TargetType == 3 && milestone.status == 2)
            {
                user.LivenessTaken.Add(req.task_id);
                State.Pay(user, row.Reward, 1);
                msg.result = 1;
                msg.reward_id = (uint)row.Reward;
                sendCurrency(s, user);
            }
            s.Send(msg);
        }

        /// <summary>
        /// Marks today and pays the day's reward, the serial reward of the days in a row (the
        /// seventh's from then on) and the total reward on its day, each times the VIP's check-in
        /// percentage; all three are 0 when today is already marked.
        /// </summary>
        void onSignIn(Session s, byte[] frame)
        {
            protoSignInRequest req = new protoSignInRequest(frame);
            protoSignInRespone msg = new protoSignInRespone();
            User user = State.FindUser(req.uin);
            DateTime today = State.Clock().Date;
            if (user == null || user.SignInDays.Contains(today))
            {
                s.Send(msg);
                return;
            }
            user.SignInDays.Add(today);
            uint row = 0;
            for (DateTime d = today; user.SignInDays.Contains(d); d = d.AddDays(-1))
                row++;
            uint total = (uint)user.SignInDays.Count;
            ActivityRow serial = State.ActivityRows.Find(a => a.Type == 5 && a.Value == Math.Min(7, row));
            ActivityRow sum = State.ActivityRows.Find(a => a.Type == 6 && a.Value == total);
            msg.signInReward = SIGN_IN_REWARD;
            msg.contiReward = serial == null ? 0 : (uint)serial.Reward;
            msg.totalReward = sum == null ? 0 : (uint)sum.Reward;
            Dictionary<string, string> vip = State.VipRowOf(user);
            double times = vip == null ? 1 : int.Parse(vip["VIP_SIGNIN_PLUS"]) / 100d;
            State.Pay(user, (int)msg.signInReward, times);
            State.Pay(user, (int)msg.contiReward, times);
            State.Pay(user, (int)msg.totalReward, times);
            sendCurrency(s, user);
            s.Send(msg);
            // The check-in moves the user's activity row of check-ins.
            s.Send(operateActivities(user));
        }

        /// <summary>
        /// Flag 1 and the day (1 to 7) whose gift can be taken today; flag 0 and the day taken
        /// when today's is already taken.
        /// </summary>
        void onSevenGift(Session s, byte[] frame)
        {
            SevenGiftRequest req = new SevenGiftRequest(frame);
            SevenGiftRespone msg = new SevenGiftRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
            {
                bool taken = user.SevenGiftTaken == State.Clock().Date;
                msg.flag = taken ? 0u : 1u;
                msg.day = taken ? user.SevenGiftDays : user.SevenGiftDays % 7 + 1;
            }
            s.Send(msg);
        }

        /// <summary>
        /// Pays the day's gift and, to a VIP, the VIP's seven-day gold; once a day. It has no reply
        /// but the new balance.
        /// </summary>
        void onGetSevenGift(Session s, byte[] frame)
        {
            GetSevenGiftRequest req = new GetSevenGiftRequest(frame);
            User user = State.FindUser(req.uin);
            DateTime today = State.Clock().Date;
            if (user == null || user.SevenGiftTaken == today)
            {
                Log("seven-day gift of " + req.uin + " already taken today");
                return;
            }
            uint day = user.SevenGiftDays % 7 + 1;
            ActivityRow gift = State.ActivityRows.Find(a => a.Type == 1 && a.Value == day);
            State.Pay(user, gift.Reward, 1);
            Dictionary<string, string> vip = State.VipRowOf(user);
            if (vip != null)
                user.Coin += long.Parse(vip["VIP_Seven_reward"]);
            user.SevenGiftDays = day;
            user.SevenGiftTaken = today;
            sendCurrency(s, user);
        }

        /// <summary>
        /// The gift whose hour it is, status 0 while it is not yet taken today; between hours the
        /// last gift passed, as taken (1); before the first hour key 0, which shows all as passed.
        /// </summary>
        void onQuerySharpTime(Session s, byte[] frame)
        {
            QuerySharpTimeGiftRequest req = new QuerySharpTimeGiftRequest(frame);
            QuerySharpTimeGiftRespone msg = new QuerySharpTimeGiftRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
            {
                DateTime now = State.Clock();
                foreach (ActivityRow gift in State.ActivityRows)
                {
                    if (gift.Type != 3 || sharpTimeFrom(gift, now) > now)
                        continue;
                    msg.act_key = gift.Key;
                    msg.status = now < sharpTimeTo(gift, now) && !sharpTimeTaken(user, gift, now) ? 0 : 1;
                }
            }
            s.Send(msg);
        }

        /// <summary>
        /// Result 0 and the gift's reward while its hour lasts and it is not yet taken today, else -1.
        /// </summary>
        void onReceiveSharpTime(Session s, byte[] frame)
        {
            ReceiveSharpTimeGiftRequest req = new ReceiveSharpTimeGiftRequest(frame);
            ReceiveSharpTimeGiftRespone msg = new ReceiveSharpTimeGiftRespone();
            msg.result = -1;
            User user = State.FindUser(req.uin);
            DateTime now = State.Clock();
            ActivityRow gift = State.ActivityRows.Find(a => a.Type == 3 && sharpTimeFrom(a, now) <= now && now < sharpTimeTo(a, now));
            if (user != null && gift != null && !sharpTimeTaken(user, gift, now))
            {
                user.SharpTimeTaken[gift.Key] = now.Date;
                State.Pay(user, gift.Reward, 1);
                msg.result = 0;
                sendCurrency(s, user);
            }
            s.Send(msg);
        }

        /// <summary>
        /// Hands over the tickets a VIP's catches brought since the last notice.
        /// </summary>
        void onQueryVipFishReward(Session s, byte[] frame)
        {
            QueryVipFishRewardRequest req = new QueryVipFishRewardRequest(frame);
            QueryVipFishRewardRespone msg = new QueryVipFishRewardRespone();
            User user = State.FindUser(req.uin);
            if (user != null && user.VipFishTickets > 0)
            {
                msg.ticket = user.VipFishTickets;
                user.Ticket += user.VipFishTickets;
                user.VipFishTickets = 0;
                sendCurrency(s, user);
            }
            s.Send(msg);
        }

        void onQueryEventTasks(Session s, byte[] frame)
        {
            QueryEventTaskInfoRequest req = new QueryEventTaskInfoRequest(frame);
            EventTaskInfoRespone msg = new EventTaskInfoRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
                msg.task_list.AddRange(State.EventTasksOf(user));
            s.Send(msg);
        }

        /// <summary>
        /// Pays a finished event task once and answers its id; 0 when there is nothing to pay.
        /// </summary>
        void onCompleteEventTask(Session s, byte[] frame)
        {
            CompleteEventTaskRequest req = new CompleteEventTaskRequest(frame);
            CompleteEventTaskRespone msg = new CompleteEventTaskRespone();
            User user = State.FindUser(req.uin);
            TaskInfo task = user == null ? null : State.EventTasksOf(user).Find(t => t.task_id == req.task_id);
            if (task != null && task.status == 2)
            {
                user.EventTaken.Add(req.task_id);
                State.Pay(user, State.FindTask(req.task_id).Reward, 1);
                msg.task_id = req.task_id;
                sendCurrency(s, user);
            }
            s.Send(msg);
        }

        static DateTime sharpTimeFrom(ActivityRow gift, DateTime now)
        {
            return now.Date.Add(TimeSpan.ParseExact(gift.Time.Substring(0, 6), "hhmmss", null));
        }

        static DateTime sharpTimeTo(ActivityRow gift, DateTime now)
        {
            return now.Date.Add(TimeSpan.ParseExact(gift.Time.Substring(7, 6), "hhmmss", null));
        }

        static bool sharpTimeTaken(User user, ActivityRow gift, DateTime now)
        {
            DateTime day;
            return user.SharpTimeTaken.TryGetValue(gift.Key, out day) && day == now.Date;
        }
    }
}
