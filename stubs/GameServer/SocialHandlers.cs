// Part of the game-server stand-in: mail, friends, world and private chat, and share reports.
using System.Collections.Generic;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        void registerSocial()
        {
            _handlers[10095] = onReadMail;
            _handlers[10096] = onReceiveMailReward;
            _handlers[10052] = onAddFriend;
            _handlers[10053] = onDeleteFriend;
            _handlers[10054] = onGiveCoin;
            _handlers[10023] = onSendPublicMsg;
            _handlers[10017] = onSendMsg;
            _handlers[10025] = onGetFreeChatCount;
            _handlers[10090] = onUserShare;
            _handlers[10091] = onUserAcceptShare;
        }

        /// <summary>
        /// Adds a mail to the user's box and pushes it (110094) when the user is online.
        /// </summary>
        public void SendMail(User to, string sender, string title, string content, uint coin, uint ticket, uint money)
        {
            NewMailInfo info = to.AddMail(sender, title, content, coin, ticket, money);
            Session s = findSession(to.Uin);
            if (s == null)
                return;
            NewMailNotify msg = new NewMailNotify();
            msg.mail_list.Add(info);
            s.Send(msg);
        }

        void onReadMail(Session s, byte[] frame)
        {
            ReadNewMailRequest req = new ReadNewMailRequest(frame);
            User user = State.FindUser(req.uin);
            MailBody body;
            if (user == null || !user.MailBodies.TryGetValue(req.mail_id, out body))
            {
                Log("read of unknown mail " + req.mail_id + " by " + req.uin);
                return;
            }
            ReadNewMailRespone msg = new ReadNewMailRespone();
            msg.mail_id = req.mail_id;
            msg.content = body.Content;
            msg.coin = body.Coin;
            msg.ticket = body.Ticket;
            msg.money = body.Money;
            s.Send(msg);
        }

        /// <summary>
        /// Taking a mail's reward (the client asks it for every mail it closes) adds the reward and
        /// removes the mail; result -1 when the user has no such mail. The new balance follows as
        /// 110084.
        /// </summary>
        void onReceiveMailReward(Session s, byte[] frame)
        {
            ReceiveMailRewardRequest req = new ReceiveMailRewardRequest(frame);
            ReceiveMailRewardRespone msg = new ReceiveMailRewardRespone();
            User user = State.FindUser(req.uin);
            MailBody body;
            if (user == null || !user.MailBodies.TryGetValue(req.mail_id, out body))
            {
                msg.result = -1;
                s.Send(msg);
                return;
            }
            user.MailBodies.Remove(req.mail_id);
            user.Mails.RemoveAll(m => m.mail_id == req.mail_id);
            user.Coin += body.Coin;
            user.Ticket += body.Ticket;
            user.Money += body.Money;
            msg.coin = body.Coin;
            msg.ticket = body.Ticket;
            msg.money = body.Money;
            s.Send(msg);
            sendCurrency(s, user);
            Log("mail " + req.mail_id + " of " + user.Uin + " taken, coins now " + user.Coin);
        }

        void sendCurrency(Session s, User user)
        {
            UserCurrencyRespone msg = new UserCurrencyRespone();
            msg.uin = user.Uin;
            msg.money = (uint)user.Money;
            msg.coin = (uint)user.Coin;
            msg.ticket = (uint)user.Ticket;
            msg.trumpet = user.Trumpet;
            s.Send(msg);
        }

        /// <summary>
        /// Type 1 puts the named user among the friends, type 2 on the blacklist (an entry already
        /// there changes type). The name must be another user's, and a new entry needs room in the
        /// list; otherwise the list comes back unchanged.
        /// </summary>
        void onAddFriend(Session s, byte[] frame)
        {
            AddFriendRequest req = new AddFriendRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            AddFriendRespone msg = new AddFriendRespone();
            User other = State.FindUserByNick(req.f_name);
            if (other == null || other == user)
                Log("add friend: no other user named '" + req.f_name + "' for " + user.Uin);
            else
            {
                FriendInfo entry = user.FindFriend(other.Uin);
                if (entry != null)
                    entry.f_type = req.f_type;
                else if (user.Friends.Count >= User.MAX_FRIENDS)
                    Log("add friend: the list of " + user.Uin + " is full");
                else
                    user.Friends.Add(new FriendInfo { f_type = req.f_type, f_uin = other.Uin, f_name = other.Nick });
            }
            msg.friend_list.AddRange(user.CurrentFriends());
            s.Send(msg);
        }

        void onDeleteFriend(Session s, byte[] frame)
        {
            DeleteFriendRequest req = new DeleteFriendRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            user.Friends.RemoveAll(f => f.f_uin == req.f_uin);
            DeleteFriendRespone msg = new DeleteFriendRespone();
            msg.friend_list.AddRange(user.CurrentFriends());
            s.Send(msg);
        }

        /// <summary>
        /// Once a day per friend, GIFT_COINS go from the giver to the friend as a mail with the coins
        /// as its reward. The updated list (110052) goes before the balance (110054), so the friend's
        /// row shows the gift as given.
        /// </summary>
        void onGiveCoin(Session s, byte[] frame)
        {
            GiveCoinRequest req = new GiveCoinRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            user.CurrentFriends();
            FriendInfo entry = user.FindFriend(req.f_uin);
            User friend = State.FindUser(req.f_uin);
            if (entry == null || entry.f_type != 1 || friend == null)
                Log("give coins: " + req.f_uin + " is no friend of " + user.Uin);
            else if (entry.today_gift == 1)
                Log("give coins: " + user.Uin + " gave " + req.f_uin + " today already");
            else if (user.Coin < GameState.GIFT_COINS)
                Log("give coins: " + user.Uin + " has too few coins");
            else
            {
                user.Coin -= GameState.GIFT_COINS;
                entry.today_gift = 1;
                SendMail(friend, user.Nick, "Gift", user.Nick + " sent you " + GameState.GIFT_COINS + " coins.", GameState.GIFT_COINS, 0, 0);
                AddFriendRespone list = new AddFriendRespone();
                list.friend_list.AddRange(user.Friends);
                s.Send(list);
                Log("gift of " + GameState.GIFT_COINS + " coins from " + user.Uin + " to " + friend.Uin);
            }
            GiveCoinRespone msg = new GiveCoinRespone();
            msg.coin = (uint)user.Coin;
            s.Send(msg);
        }

        /// <summary>
        /// A world message costs a free message, else a trumpet; flag 1 then, and every user online
        /// hears it (110022). With neither left, flag 0 and nobody hears it.
        /// </summary>
        void onSendPublicMsg(Session s, byte[] frame)
        {
            SendPublicMsgRequest req = new SendPublicMsgRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null)
                return;
            SendPublicMsgRespone msg = new SendPublicMsgRespone();
            if (user.FreeChats > 0)
            {
                user.FreeChats--;
                msg.flag = 1;
            }
            else if (user.Trumpet > 0)
            {
                user.Trumpet--;
                msg.flag = 1;
            }
            s.Send(msg);
            if (msg.flag == 0)
            {
                Log("world message of " + user.Uin + " refused: no free message or trumpet left");
                return;
            }
            SendMsgToClientRespone push = new SendMsgToClientRespone();
            push.name = user.Nick;
            push.data = req.data;
            foreach (Session other in onlineSessions())
                other.Send(push);
            Log("world message of " + user.Uin + ": " + req.data);
        }

        /// <summary>
        /// A private message reaches the named user when online and not blacklisting the sender
        /// (110018 to them, flag 1 to the sender); otherwise flag 0.
        /// </summary>
        void onSendMsg(Session s, byte[] frame)
        {
            SendMsgRequest req = new SendMsgRequest(frame);
            User user = State.FindUser(s.Uin);
            User to = State.FindUserByNick(req.recv_name);
            Session target = to == null ? null : findSession(to.Uin);
            SendMsgRespone msg = new SendMsgRespone();
            if (user != null && target != null)
            {
                FriendInfo entry = to.FindFriend(user.Uin);
                if (entry == null || entry.f_type != 2)
                {
                    RecvMsgRespone push = new RecvMsgRespone();
                    push.name = user.Nick;
                    push.data = req.data;
                    target.Send(push);
                    msg.flag = 1;
                }
            }
            s.Send(msg);
            Log("private message from " + s.Uin + " to '" + req.recv_name + "' " + (msg.flag == 1 ? "delivered" : "not delivered"));
        }

        void onGetFreeChatCount(Session s, byte[] frame)
        {
            GetFreeChatCountRequest req = new GetFreeChatCountRequest(frame);
            User user = State.FindUser(req.uin);
            GetFreeChatCountRespone msg = new GetFreeChatCountRespone();
            if (user != null)
                msg.number = user.FreeChats;
            s.Send(msg);
        }

        void onUserShare(Session s, byte[] frame)
        {
            UserShareRequest req = new UserShareRequest(frame);
            State.Shares.Add(new ShareReport { Uin = req.uin, Channel = req.channel, Via = "game" });
            UserShareRespone msg = new UserShareRespone();
            msg.uin = req.uin;
            s.Send(msg);
            Log("share of " + req.uin + " to " + req.channel);
        }

        /// <summary>
        /// The client reports the user another user's share brought in.
        /// </summary>
        void onUserAcceptShare(Session s, byte[] frame)
        {
            UserAcceptShareRequest req = new UserAcceptShareRequest(frame);
            User user = State.FindUser(req.uin);
            if (user != null)
            {
                user.SharedBy = req.share_uin;
                user.SharedChannel = req.channel;
            }
            UserAcceptShareRespone msg = new UserAcceptShareRespone();
            msg.uin = req.uin;
            s.Send(msg);
            Log("user " + req.uin + " came by the share of " + req.share_uin + " on " + req.channel);
        }

        /// <summary>
        /// The share service: the client opens its link with the user and the channel.
        /// </summary>
        internal string ShareLink(Dictionary<string, string> args)
        {
            string uin;
            string channel;
            args.TryGetValue("uin", out uin);
            args.TryGetValue("shareChannel", out channel);
            ShareReport share = new ShareReport { Channel = channel ?? string.Empty, Via = "http" };
            uint.TryParse(uin, out share.Uin);
            lock (State)
            {
                State.Shares.Add(share);
            }
            Log("share service: " + share.Uin + " shares on " + share.Channel);
            return "ok";
        }
    }
}
