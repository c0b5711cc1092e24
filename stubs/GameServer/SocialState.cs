// Part of the game-server stand-in: what the social group keeps per user (mail bodies, free chat
// messages, shares) and the look-ups its handlers share.
using System;
using System.Collections.Generic;
using FishStructs;

namespace GameServer
{
    public class MailBody
    {
        public string Content = string.Empty;
        public uint Coin;
        public uint Ticket;
        public uint Money;
    }

    public class ShareReport
    {
        public uint Uin;
        public string Channel = string.Empty;
        // "http" when the share service saw it, "game" when UserShareRequest reported it.
        public string Via = string.Empty;
    }

    public partial class User
    {
        public const uint WELCOME_COINS = 5000;
        public const uint FREE_CHATS = 5;
        // The client's friend panel counts friends and blacklisted names together, out of 50.
        public const int MAX_FRIENDS = 50;

        // mail_id -> the text and reward of a mail in Mails.
        public Dictionary<uint, MailBody> MailBodies = new Dictionary<uint, MailBody>();
        public uint FreeChats = FREE_CHATS;
        // The day the today_gift marks of Friends belong to.
        public DateTime GiftDay = DateTime.Today;
        // Who shared the game that brought this user in, 0 when nobody (10091).
        public uint SharedBy;
        public string SharedChannel = string.Empty;
        uint _lastMailId;

        // A new user finds a welcome mail with some coins in the mailbox.
        public User()
        {
            AddMail("System", "Welcome", "Welcome aboard! Here are some coins for your first catch.", WELCOME_COINS, 0, 0);
        }

        public NewMailInfo AddMail(string sender, string title, string content, uint coin, uint ticket, uint money)
        {
            NewMailInfo info = new NewMailInfo();
            info.mail_id = ++_lastMailId;
            info.sender_name = sender;
            info.title = title;
            // MailUI cuts the time into yyyy MM dd HH mm ss.
            info.send_time = DateTime.Now.ToString("yyyyMMddHHmmss");
            // Newest first, as the new-mail push inserts them on the client.
            Mails.Insert(0, info);
            MailBodies[info.mail_id] = new MailBody { Content = content, Coin = coin, Ticket = ticket, Money = money };
            return info;
        }

        public FriendInfo FindFriend(uint uin)
        {
            return Friends.Find(f => f.f_uin == uin);
        }

        /// <summary>
        /// The friend list with the gift marks of an earlier day cleared.
        /// </summary>
        public List<FriendInfo> CurrentFriends()
        {
            if (GiftDay != DateTime.Today)
            {
                foreach (FriendInfo f in Friends)
                    f.today_gift = 0;
                GiftDay = DateTime.Today;
            }
            return Friends;
        }
    }

    public partial class GameState
    {
        // What a friend's gift carries, taken from the giver's coins.
        public const uint GIFT_COINS = 1000;
        public List<ShareReport> Shares = new List<ShareReport>();

        public User FindUserByNick(string nick)
        {
            foreach (User user in Users.Values)
            {
                if (user.Nick == nick)
                    return user;
            }
            return null;
        }
    }
}
