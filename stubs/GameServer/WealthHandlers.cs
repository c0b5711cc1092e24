// Part of the game-server stand-in: moving coins, tickets and money between the hall app and the game.
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        void registerWealth()
        {
            _handlers[10331] = onDraw3rdWealth;
            _handlers[10332] = onDeposit3rdWealth;
        }

        /// <summary>
        /// The hall app hands the amounts over; they are added to the user, and what the user handed
        /// back before is used up first. The reply's coin and ticket become the client's balance.
        /// </summary>
        void onDraw3rdWealth(Session s, byte[] frame)
        {
            Draw3rdWealthRequest req = new Draw3rdWealthRequest(frame);
            Draw3rdWealthRespone msg = new Draw3rdWealthRespone();
            User user = State.FindUser(req.uin);
            if (user == null)
            {
                msg.result = 1;
                msg.ret_msg = "unknown user";
                s.Send(msg);
                return;
            }
            user.Coin += req.coin;
            user.Ticket += req.ticket;
            user.Money += req.money;
            user.HallCoin = System.Math.Max(0, user.HallCoin - req.coin);
            user.HallTicket = System.Math.Max(0, user.HallTicket - req.ticket);
            user.HallMoney = System.Math.Max(0, user.HallMoney - req.money);
            fillWealth(user, out msg.coin, out msg.ticket, out msg.money, out msg.leftCoin, out msg.leftTicket, out msg.leftMoney);
            s.Send(msg);
            Log("draw " + req.coin + " coins for " + user.Uin + ", now " + user.Coin);
        }

        /// <summary>
        /// Moves the amounts (at most what the user holds) out of the game back to the hall app.
        /// </summary>
        void onDeposit3rdWealth(Session s, byte[] frame)
        {
            Deposit3rdWealthRequest req = new Deposit3rdWealthRequest(frame);
            Deposit3rdWealthRespone msg = new Deposit3rdWealthRespone();
            User user = State.FindUser(req.uin);
            if (user == null)
            {
                msg.result = 1;
                msg.ret_msg = "unknown user";
                s.Send(msg);
                return;
            }
            long coin = System.Math.Min(req.coin, user.Coin);
            long ticket = System.Math.Min(req.ticket, user.Ticket);
            long money = System.Math.Min(req.money, user.Money);
            user.Coin -= coin;
            user.Ticket -= ticket;
            user.Money -= money;
            user.HallCoin += coin;
            user.HallTicket += ticket;
            user.HallMoney += money;
            fillWealth(user, out msg.coin, out msg.ticket, out msg.money, out msg.leftCoin, out msg.leftTicket, out msg.leftMoney);
            s.Send(msg);
            Log("deposit " + coin + " coins of " + user.Uin + ", left " + user.Coin);
        }

        static void fillWealth(User user, out long coin, out long ticket, out long money, out long leftCoin, out long leftTicket, out long leftMoney)
        {
            coin = user.Coin;
            ticket = user.Ticket;
            money = user.Money;
            leftCoin = user.HallCoin;
            leftTicket = user.HallTicket;
            leftMoney = user.HallMoney;
        }
    }
}
