// Part of the game-server stand-in: the client IP push, login, the switches and heartbeats.
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        void registerLogin()
        {
            _handlers[9003] = onAuthorize;
            _handlers[10107] = onGameSwitch;
            _handlers[10348] = onFunctionLimit;
            _handlers[10352] = onLimitIdInfo;
            _handlers[10302] = onLanguageVersion;
            _handlers[10304] = onLogout;
            _handlers[10098] = onClientHeartbeat;
        }

        /// <summary>
        /// Every connection hears its own address first; the client keeps it from the GETIP
        /// connection (CGetIP), which then closes.
        /// </summary>
        void onAccept(Session s)
        {
            byte[] b = s.RemoteAddress.MapToIPv4().GetAddressBytes();
            ClientIpRespone msg = new ClientIpRespone();
            // CGetIP.NumberToIP prints the lowest byte first.
            msg.ip = (uint)(b[0] | b[1] << 8 | b[2] << 16 | b[3] << 24);
            s.Send(msg);
        }

        void onAuthorize(Session s, byte[] frame)
        {
            protoRalranorAuthorizeReq req = new protoRalranorAuthorizeReq(frame);
            uint uin = (uint)req.userId;
            int errcode;
            if (State.Refused.TryGetValue(uin, out errcode))
            {
                protoAuthorizeResp refuse = new protoAuthorizeResp();
                refuse.errcode = errcode;
                refuse.uin = uin;
                s.Send(refuse);
                Log("refused login of " + uin + " with " + errcode);
                return;
            }
            // A second login of the same user sends the first connection away (OTHER_PALCE_LOGIN).
            Session old = findSession(uin);
            if (old != null && old != s)
                CloseClient(uin, 1004);
            User user = State.GetOrAddUser(uin);
            user.Account = req.account;
            user.DeviceId = req.device_id;
            s.Uin = uin;

            LoginRespone msg = new LoginRespone();
            msg.device_id = user.DeviceId;
            msg.account = user.Account;
            msg.uin = uin;
            msg.source = req.source;
            msg.nick = user.Nick;
            msg.mobile = user.Phone;
            msg.mail = user.Mail;
            msg.vip = user.Vip;
            msg.money = (uint)user.Money;
            msg.coin = (uint)user.Coin;
            msg.ticket = (uint)user.Ticket;
            msg.pkgsize = (uint)user.Items.Count;
            msg.signin = user.SignInDays.Contains(System.DateTime.Today) ? 1u : 0u;
            msg.bank_coin = (uint)user.BankCoin;
            msg.total_recharge = user.TotalRecharge;
            msg.newbie_flag = user.NewbieFlag;
            msg.trumpet = user.Trumpet;
            foreach (Area area in State.Areas)
            {
                AreaInfo info = new AreaInfo();
                info.game_id = GameState.GAME_ID;
                info.game_name = "Fishing";
                info.area_id = area.Id;
                info.area_name = area.Name;
                info.area_flags = area.Flags;
                info.area_note = area.Note;
                msg.area_list.Add(info);
            }
            msg.friend_list.AddRange(user.Friends);
            msg.pkg_list.AddRange(user.Items);
            msg.recharge_list.AddRange(firstCharge(user));
            s.Send(msg);
            user.NewbieFlag = 0;
            Log("login " + uin + ", coins " + user.Coin);
        }

        void onGameSwitch(Session s, byte[] frame)
        {
            GameSvrSwitchRespone msg = new GameSvrSwitchRespone();
            foreach (var flag in State.Flags)
                msg.data.Add(new SwitchData { id = flag.Key, flag = flag.Value });
            s.Send(msg);
        }

        void onFunctionLimit(Session s, byte[] frame)
        {
            FunctionLimitRespone msg = new FunctionLimitRespone();
            msg.status = State.FunctionStatus;
            s.Send(msg);
        }

        // The client reads nothing from the reply; any reply closes the account view.
        void onLimitIdInfo(Session s, byte[] frame)
        {
            s.Send(new protoLimitIdInfoRespone());
        }

        void onLanguageVersion(Session s, byte[] frame)
        {
            LanguageVersionRequest req = new LanguageVersionRequest(frame);
            User user = State.FindUser(req.uin);
            if (user != null)
                user.Language = req.language;
        }

        void onLogout(Session s, byte[] frame)
        {
            Log("logout " + s.Uin);
            s.Uin = 0;
        }

        void onClientHeartbeat(Session s, byte[] frame)
        {
            ClientHeartbeatRequest req = new ClientHeartbeatRequest(frame);
            ClientHeartbeatRespone msg = new ClientHeartbeatRespone();
            msg.time = req.time;
            msg.field1 = req.field1;
            msg.field2 = req.field2;
            s.Send(msg);
        }
    }
}
