// Part of the game-server stand-in: the hall's queries after login (mail, vip, portrait, broadcasts,
// tasks, match status, check-in, room list).
using System;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        void registerHall()
        {
            _handlers[10097] = onMailList;
            _handlers[10066] = onQueryVipReward;
            _handlers[10021] = onGetPlayerPic;
            _handlers[10301] = onOrderBroadcast;
            _handlers[10057] = onQueryTaskInfo;
            _handlers[10373] = onRoomStatusNew;
            _handlers[10340] = onQuerySignIn;
            _handlers[10001] = onRoomList;
        }

        void onMailList(Session s, byte[] frame)
        {
            NewMailListRequest req = new NewMailListRequest(frame);
            NewMailListRespone msg = new NewMailListRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
                msg.mail_list.AddRange(user.Mails);
            s.Send(msg);
        }

        void onQueryVipReward(Session s, byte[] frame)
        {
            QueryVipRewardRequest req = new QueryVipRewardRequest(frame);
            VipRewardRespone msg = new VipRewardRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
            {
                foreach (uint level in State.VipLevels)
                {
                    uint status;
                    user.VipRewards.TryGetValue(level, out status);
                    msg.vip_reward_list.Add(new VipRewardInfo { vip_level = level, status = status });
                }
            }
            s.Send(msg);
        }

        // Type 1 asks for the picture of the user whose uin is in data; flag 0 means the default one.
        void onGetPlayerPic(Session s, byte[] frame)
        {
            GetPlayerPicRequest req = new GetPlayerPicRequest(frame);
            GetPlayerPicRespone msg = new GetPlayerPicRespone();
            uint uin;
            User user = uint.TryParse(req.data, out uin) ? State.FindUser(uin) : null;
            if (user != null && user.Portrait.Length > 0)
            {
                msg.flag = 1;
                msg.data = user.Portrait;
            }
            s.Send(msg);
        }

        void onOrderBroadcast(Session s, byte[] frame)
        {
            OrderBroadcastRespone msg = new OrderBroadcastRespone();
            msg.vecOrderBroadcast.AddRange(State.OrderBroadcasts);
            s.Send(msg);
        }

        void onQueryTaskInfo(Session s, byte[] frame)
        {
            QueryTaskInfoRequest req = new QueryTaskInfoRequest(frame);
            TaskInfoRespone msg = new TaskInfoRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
                msg.task_list.AddRange(State.TasksOf(user));
            s.Send(msg);
        }

        /// <summary>
        /// Status 1 while a room of the asked flag is open; otherwise 0 and the time the first one opens.
        /// </summary>
        void onRoomStatusNew(Session s, byte[] frame)
        {
            protoRoomStatusNewRequest req = new protoRoomStatusNewRequest(frame);
            protoRoomStatusNewRespone msg = new protoRoomStatusNewRespone();
            msg.roomFlag = req.roomFlag;
            DateTime now = DateTime.Now;
            uint soonest = uint.MaxValue;
            foreach (Area area in State.Areas)
            {
                foreach (Room room in area.Rooms)
                {
                    string time;
                    uint left;
                    if (room.Flag != req.roomFlag)
                        continue;
                    if (room.IsOpen(now, out time, out left))
                        msg.status = 1;
                    else if (left < soonest)
                    {
                        soonest = left;
                        msg.nextTime = time;
                    }
                }
            }
            if (msg.status == 1)
                msg.nextTime = string.Empty;
            s.Send(msg);
        }

        /// <summary>
        /// detail has bit n-1 set for each day n of this month the user signed in.
        /// </summary>
        void onQuerySignIn(Session s, byte[] frame)
        {
            protoQuerySignInRequest req = new protoQuerySignInRequest(frame);
            protoQuerySignInRespone msg = new protoQuerySignInRespone();
            msg.nowtime = DateTimeOffset.Now.ToUnixTimeSeconds();
            User user = State.FindUser(req.uin);
            if (user != null)
            {
                DateTime today = DateTime.Today;
                foreach (DateTime day in user.SignInDays)
                {
                    if (day.Year == today.Year && day.Month == today.Month)
                        msg.detail |= 1u << (day.Day - 1);
                }
                msg.totalTimes = (uint)user.SignInDays.Count;
                DateTime d = user.SignInDays.Contains(today) ? today : today.AddDays(-1);
                while (user.SignInDays.Contains(d))
                {
                    msg.contiTimes++;
                    d = d.AddDays(-1);
                }
            }
            s.Send(msg);
        }

        void onRoomList(Session s, byte[] frame)
        {
            RoomListRequest req = new RoomListRequest(frame);
            RoomListRespone msg = new RoomListRespone();
            msg.area_typeid = req.area_typeid;
            Area area = State.FindArea(req.area_typeid);
            if (area != null)
            {
                DateTime now = DateTime.Now;
                foreach (Room room in area.Rooms)
                {
                    RoomListData data = new RoomListData();
                    data.room_id = room.Id;
                    data.room_name = room.Name;
                    data.room_flag = room.Flag;
                    data.online_numbers = (uint)Array.FindAll(room.Seats, uin => uin != 0).Length;
                    data.mincoin = room.MinCoin;
                    data.gunlist = room.GunList;
                    // openflag 0 is a running match with the minutes until it ends (the list prints
                    // them so), 1 a closed one with its next start.
                    string time;
                    bool open = room.IsOpen(now, out time, out data.lefttime);
                    data.openflag = open ? 0u : 1u;
                    if (open)
                        data.endtime = (data.lefttime / 60).ToString();
                    else
                        data.nexttime = time;
                    fillMatchRoom(data, req.uin);
                    msg.room_data.Add(data);
                }
            }
            s.Send(msg);
        }
    }
}
