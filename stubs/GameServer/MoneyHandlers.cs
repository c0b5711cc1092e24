// Part of the game-server stand-in: shop and recharge checks, the recharge result of a paid order,
// VIP gifts and discount packages, Ping++ charges, the gift shop, CD keys, the bank and the bag.
using System;
using System.Collections.Generic;
using FishStructs;

namespace GameServer
{
    public partial class Server
    {
        // The stand-in's own 190000 codes; the client shows any of them as a notice with no text.
        const int ERR_BANK_PASSWORD = 108;
        const int ERR_NOT_ENOUGH = 111;
        const int ERR_NO_SUCH_PLAYER = 112;
        const int ERR_VERIFY_CODE = 113;

        // ExchangeCdKey.RESULT_CODE
        const uint CDKEY_SUCCESS = 0;
        const uint CDKEY_NOT_EXIST = 1;
        const uint CDKEY_OUT_OF_TIME = 2;
        const uint CDKEY_USED = 3;
        const uint CDKEY_USER_USED = 5;

        // The recharge row of the first-charge offer (FirstChargePanel's type).
        const int FIRST_CHARGE_TYPE = 99;

        void registerMoney()
        {
            State.LoadMoneyTables();
            _handlers[10375] = onShopList;
            _handlers[10069] = onRechargeCheck;
            _handlers[10369] = onRechargeCheckEx;
            _handlers[10065] = onReceiveVipReward;
            _handlers[10367] = onQueryDiscountGift;
            _handlers[10368] = onBuyRetDiscountGift;
            _handlers[11000] = onPingCharge;
            _handlers[11001] = onPingResult;
            _handlers[10376] = onGiftShopLogin;
            _handlers[10312] = (s, f) => pauseHeartbeat(new protoPauseHeartbeatRequest(f).uin, true);
            _handlers[10313] = (s, f) => pauseHeartbeat(new protoResumeHeartbeatRequest(f).uin, false);
            _handlers[10370] = onGiftShopList;
            _handlers[10371] = onQueryItemDesc;
            _handlers[10372] = onQueryItemInfo;
            _handlers[10303] = onTicketExchange;
            _handlers[10070] = onBuyObjectItem;
            _handlers[10356] = onUseGift;
            _handlers[10061] = onAccessBankCoin;
            _handlers[10062] = onGiveBankCoin;
            _handlers[10063] = onModifyBankPassWd;
            _handlers[10071] = onVerifyCode;
            _handlers[10077] = onUseTelFareItem;
            _handlers[10078] = onUseObjectItem;
            _handlers[10079] = onOrderInfo;
        }

        /// <summary>
        /// The first-charge offer of the login reply: buy_flag 1 until the user has bought it.
        /// </summary>
        List<RechargeInfo> firstCharge(User user)
        {
            List<RechargeInfo> list = new List<RechargeInfo>();
            foreach (var row in State.Recharges)
            {
                if (int.Parse(row.Value["Type"]) == FIRST_CHARGE_TYPE)
                    list.Add(new RechargeInfo { recharge_id = row.Key, limit_num = 1, buy_num = user.FirstChargeBought ? 1u : 0u, buy_flag = user.FirstChargeBought ? 0u : 1u });
            }
            return list;
        }

        void onShopList(Session s, byte[] frame)
        {
            ShopListRespone msg = new ShopListRespone();
            msg.shop_list.AddRange(State.ShopItems);
            s.Send(msg);
        }

        void onRechargeCheck(Session s, byte[] frame)
        {
            RechargeCheckRequest req = new RechargeCheckRequest(frame);
            User user = State.FindUser(req.uin);
            if (user != null)
                user.CheckedGift = null;
            RechargeCheckRespone msg = new RechargeCheckRespone();
            msg.uin = req.uin;
            msg.money = req.money;
            s.Send(msg);
        }

        void onRechargeCheckEx(Session s, byte[] frame)
        {
            RechargeCheckExRequest req = new RechargeCheckExRequest(frame);
            User user = State.FindUser(req.uin);
            if (user != null)
                user.CheckedGift = State.DiscountGifts.Find(g => g.recharge_id == req.recharge_id);
            RechargeCheckExRespone msg = new RechargeCheckExRespone();
            msg.uin = req.uin;
            msg.recharge_id = req.recharge_id;
            s.Send(msg);
        }

        /// <summary>
        /// Credits a paid order and pushes the recharge result. An order for the amount of the
        /// discount gift the user last checked buys that gift; any other order buys the first-charge
        /// offer while it is open and its price matches, else the diamond row of that price.
        /// </summary>
        void onOrderPaid(Order order)
        {
            User user = State.FindUser(order.Uin);
            if (user == null)
                return;
            uint rmb;
            uint money = 0;
            DiscountGift gift = user.CheckedGift;
            if (gift != null && order.Amount == gift.price)
            {
                rmb = gift.price / 100;
                user.TotalRecharge += gift.price;
                uint bought;
                user.GiftsBought.TryGetValue(gift.recharge_id, out bought);
                user.GiftsBought[gift.recharge_id] = bought + 1;
                string[] reward = gift.reward.Split(':');
                credit(user, uint.Parse(reward[0]), uint.Parse(reward[1]));
                if (reward[0] == "1")
                    money = uint.Parse(reward[1]);
            }
            else
            {
                rmb = (uint)order.Amount;
                user.TotalRecharge += rmb * 100;
                Dictionary<string, string> row = null;
                foreach (var r in State.Recharges.Values)
                {
                    int type = int.Parse(r["Type"]);
                    if (int.Parse(r["RMB"]) != order.Amount || (type == FIRST_CHARGE_TYPE && user.FirstChargeBought))
                        continue;
                    if (row == null || type == FIRST_CHARGE_TYPE)
                        row = r;
                }
                if (row != null)
                {
                    money = uint.Parse(row["MONEY"]);
                    user.Money += money;
                    if (int.Parse(row["Type"]) == FIRST_CHARGE_TYPE)
                    {
                        user.FirstChargeBought = true;
                        foreach (string pair in row["Gift_extra"].Split(';'))
                            credit(user, uint.Parse(pair.Split(':')[0]), uint.Parse(pair.Split(':')[1]));
                    }
                }
            }
            user.Vip = Math.Max(user.Vip, State.VipLevelOf(user.TotalRecharge));
            Session s = findSession(user.Uin);
            if (s == null)
                return;
            if (gift != null && order.Amount == gift.price)
            {
                RechargeResponeEx ex = new RechargeResponeEx();
                fillRecharge(user, out ex.uin, out ex.total_recharge, out ex.vip, out ex.money, out ex.coin, out ex.ticket);
                ex.recharge_money = money;
                ex.recharge_rmb = rmb;
                ex.recharge_id = gift.recharge_id;
                s.Send(ex);
            }
            RechargeRespone msg = new RechargeRespone();
            fillRecharge(user, out msg.uin, out msg.total_recharge, out msg.vip, out msg.money, out msg.coin, out msg.ticket);
            msg.recharge_money = money;
            msg.recharge_rmb = rmb;
            s.Send(msg);
            // The recharge moves the user's activity rows of recharges.
            s.Send(operateActivities(user));
            Log("order " + order.Id + " paid: " + user.Uin + " now has " + user.Money + " diamonds, vip " + user.Vip);
        }

        static void fillRecharge(User user, out uint uin, out uint total, out uint vip, out uint money, out uint coin, out uint ticket)
        {
            uin = user.Uin;
            total = user.TotalRecharge;
            vip = user.Vip;
            money = (uint)user.Money;
            coin = (uint)user.Coin;
            ticket = (uint)user.Ticket;
        }

        // Reward type 1 is diamonds, 2 gold, 3 tickets.
        static void credit(User user, uint type, uint amount)
        {
            if (type == 1)
                user.Money += amount;
            else if (type == 2)
                user.Coin += amount;
            else if (type == 3)
                user.Ticket += amount;
        }

        void sendError(Session s, int code)
        {
            ErrorRespone msg = new ErrorRespone();
            msg.error_code = code;
            s.Send(msg);
        }

        /// <summary>
        /// The VIP level's gift costs PRICE - DISCOUNT in its currency; result 1 buys it into the
        /// bag, 2 means too few tickets (the only currency the gifts ask for).
        /// </summary>
        void onReceiveVipReward(Session s, byte[] frame)
        {
            ReceiveVipRewardRequest req = new ReceiveVipRewardRequest(frame);
            ReceiveVipRewardRespone msg = new ReceiveVipRewardRespone();
            User user = State.FindUser(req.uin);
            Dictionary<string, string> gift;
            if (user == null || !State.VipGifts.TryGetValue(req.vip_level, out gift))
            {
                s.Send(msg);
                return;
            }
            long price = long.Parse(gift["PRICE"]) - long.Parse(gift["DISCOUNT"]);
            if (user.Ticket < price)
            {
                msg.result = 2;
                s.Send(msg);
                return;
            }
            user.Ticket -= price;
            user.VipRewards[req.vip_level] = 1;
            msg.result = 1;
            msg.reward_id = uint.Parse(gift["ITEM_TYPEID"]);
            addItem(user, msg.reward_id);
            s.Send(msg);
            sendCurrency(s, user);
        }

        void addItem(User user, uint itemTypeId)
        {
            PkgInfo pkg = user.Items.Find(p => p.item_typeid == itemTypeId);
            if (pkg != null)
            {
                pkg.num++;
                return;
            }
            uint id = 1;
            foreach (PkgInfo p in user.Items)
                id = Math.Max(id, p.item_id + 1);
            user.Items.Add(new PkgInfo { item_id = id, item_typeid = itemTypeId, num = 1 });
        }

        // num is what the user may still buy of each gift.
        void onQueryDiscountGift(Session s, byte[] frame)
        {
            QueryDiscountGiftRequest req = new QueryDiscountGiftRequest(frame);
            QueryDiscountGiftRespone msg = new QueryDiscountGiftRespone();
            User user = State.FindUser(req.uin);
            foreach (DiscountGift gift in State.DiscountGifts)
            {
                msg.gift_list.Add(new DiscountGift { recharge_id = gift.recharge_id, price = gift.price, num = giftsLeft(user, gift),
                    reward = gift.reward, addreward = gift.addreward, pos = gift.pos });
            }
            s.Send(msg);
        }

        static uint giftsLeft(User user, DiscountGift gift)
        {
            uint bought = 0;
            if (user != null)
                user.GiftsBought.TryGetValue(gift.recharge_id, out bought);
            return gift.num > bought ? gift.num - bought : 0;
        }

        void onBuyRetDiscountGift(Session s, byte[] frame)
        {
            BuyRetDiscountGiftRequest req = new BuyRetDiscountGiftRequest(frame);
            BuyRetDiscountGiftRespone msg = new BuyRetDiscountGiftRespone();
            msg.recharge_id = req.recharge_id;
            DiscountGift gift = State.DiscountGifts.Find(g => g.recharge_id == req.recharge_id);
            if (gift != null)
                msg.num = giftsLeft(State.FindUser(req.uin), gift);
            s.Send(msg);
        }

        /// <summary>
        /// Makes the charge for the Ping++ SDK: an order that stays unpaid until Server.MarkPaid.
        /// </summary>
        void onPingCharge(Session s, byte[] frame)
        {
            PingClientRechargeRequest req = new PingClientRechargeRequest(frame);
            PingClientRechargeRespone msg = new PingClientRechargeRespone();
            uint uin;
            User user = uint.TryParse(req.uid, out uin) ? State.FindUser(uin) : null;
            if (user == null || req.money == 0)
            {
                msg.result = 1;
                s.Send(msg);
                return;
            }
            Order order = new Order { Id = (State.Orders.Count + 1).ToString(), Page = "ping++", Uin = uin, Amount = (int)req.money };
            State.Orders.Add(order);
            user.PingOrder = order.Id;
            msg.data = "{\"object\":\"charge\",\"order_no\":\"" + order.Id + "\",\"amount\":" + req.money * 100
                + ",\"channel\":\"" + req.channel + "\",\"client_ip\":\"" + req.clientip + "\",\"extra\":\"" + req.extra + "\",\"paid\":false}";
            s.Send(msg);
            Log("ping++ charge " + order.Id + " of " + req.money + " by " + req.channel + " for " + uin);
        }

        // The SDK's answer goes back; the reply says whether the charge's order is paid.
        void onPingResult(Session s, byte[] frame)
        {
            PingPayResultRequest req = new PingPayResultRequest(frame);
            User user = State.FindUser(s.Uin);
            Order order = user == null ? null : State.FindOrder(user.PingOrder);
            PingPayResultRespone msg = new PingPayResultRespone();
            msg.result = order != null && order.Paid ? "paid" : "unpaid";
            s.Send(msg);
            Log("ping++ result " + req.data + " for order " + (order == null ? "-" : order.Id) + ": " + msg.result);
        }

        // The web gift shop is the recharge server's page, signed in with a token of this login.
        void onGiftShopLogin(Session s, byte[] frame)
        {
            GiftShopLoginRequest req = new GiftShopLoginRequest(frame);
            GiftShopLoginResponse msg = new GiftShopLoginResponse();
            User user = State.FindUser(req.uin);
            msg.uin = req.uin;
            if (user != null)
            {
                user.GiftShopToken = Guid.NewGuid().ToString("N");
                msg.token = user.GiftShopToken;
                msg.reserve = "http://127.0.0.1:" + HttpPort + "/giftshop.aspx?uin=" + req.uin + "&token=" + msg.token;
            }
            s.Send(msg);
        }

        void pauseHeartbeat(uint uin, bool paused)
        {
            User user = State.FindUser(uin);
            if (user != null)
                user.HeartbeatPaused = paused;
            Log((paused ? "heartbeat paused for " : "heartbeat resumed for ") + uin);
        }

        void onGiftShopList(Session s, byte[] frame)
        {
            GiftShopListRespone msg = new GiftShopListRespone();
            msg.shopList.AddRange(State.GiftShop);
            s.Send(msg);
        }

        void onQueryItemDesc(Session s, byte[] frame)
        {
            QueryItemDescRequest req = new QueryItemDescRequest(frame);
            QueryItemDescRespone msg = new QueryItemDescRespone();
            msg.itemTypeId = req.itemTypeId;
            Dictionary<string, string> item;
            if (State.ItemTable.TryGetValue(req.itemTypeId, out item))
                msg.desciption = State.Text(item["NOTE_KEY"]);
            s.Send(msg);
        }

        void onQueryItemInfo(Session s, byte[] frame)
        {
            QueryItemInfoRequest req = new QueryItemInfoRequest(frame);
            QueryItemInfoRespone msg = new QueryItemInfoRespone();
            msg.itemTypeId = req.itemTypeId;
            Dictionary<string, string> item;
            if (State.ItemTable.TryGetValue(req.itemTypeId, out item))
            {
                msg.itemName = State.Text(item["NAME_KEY"]);
                msg.itemClass = uint.Parse(item["ITEM_CLASS"]);
                msg.pngUrl = item["PNG_RESID"];
            }
            s.Send(msg);
        }

        /// <summary>
        /// Buys num of a gift shop item for tickets into the bag; item_typeid 0 in the reply means
        /// nothing was bought (unknown item or too few tickets).
        /// </summary>
        uint exchange(Session s, uint uin, uint itemTypeId, int num)
        {
            User user = State.FindUser(uin);
            GiftShopInfo item = State.GiftShop.Find(g => g.itemTypeid == itemTypeId);
            if (user == null || item == null || num < 1)
                return 0;
            long cost = (long)(item.discount != 0 ? item.discount : item.price) * num;
            if (user.Ticket < cost)
                return 0;
            user.Ticket -= cost;
            for (int i = 0; i < num; i++)
                addItem(user, itemTypeId);
            sendCurrency(s, user);
            return itemTypeId;
        }

        void onTicketExchange(Session s, byte[] frame)
        {
            TicketExchangeRequest req = new TicketExchangeRequest(frame);
            TicketExchangeRespone msg = new TicketExchangeRespone();
            msg.item_typeid = exchange(s, req.uin, req.item_typeid, req.num);
            s.Send(msg);
        }

        void onBuyObjectItem(Session s, byte[] frame)
        {
            BuyObjectItemRequest req = new BuyObjectItemRequest(frame);
            BuyObjectItemRespone msg = new BuyObjectItemRespone();
            msg.uin = req.uin;
            msg.item_typeid = exchange(s, req.uin, req.item_typeid, 1);
            s.Send(msg);
        }

        void onUseGift(Session s, byte[] frame)
        {
            protoUseGiftRequest req = new protoUseGiftRequest(frame);
            protoUseGiftRespone msg = new protoUseGiftRespone();
            User user = State.FindUser(req.uin);
            CdKey key;
            if (user == null || !State.CdKeys.TryGetValue(req.key, out key))
                msg.result = CDKEY_NOT_EXIST;
            else if (key.Expired)
                msg.result = CDKEY_OUT_OF_TIME;
            else if (user.CdKeysUsed.Contains(req.key))
                msg.result = CDKEY_USER_USED;
            else if (key.SingleUse && key.UsedBy != 0)
                msg.result = CDKEY_USED;
            else
            {
                msg.result = CDKEY_SUCCESS;
                key.UsedBy = user.Uin;
                user.CdKeysUsed.Add(req.key);
                foreach (RewardInfo reward in key.Rewards)
                    credit(user, reward.itemType, reward.quantity);
                msg.rewardList.AddRange(key.Rewards);
            }
            s.Send(msg);
            if (msg.result == CDKEY_SUCCESS)
                sendCurrency(s, user);
            Log("cd key \"" + req.key + "\" for " + req.uin + ": " + msg.result);
        }

        /// <summary>
        /// flag 0 deposits coin_num into the bank, 1 withdraws it; a wrong password or too little
        /// to move is refused with a 190000.
        /// </summary>
        void onAccessBankCoin(Session s, byte[] frame)
        {
            AccessBankCoinRequest req = new AccessBankCoinRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null || req.passwd != user.BankPassword)
            {
                sendError(s, ERR_BANK_PASSWORD);
                return;
            }
            if ((req.flag == 0 ? user.Coin : user.BankCoin) < req.coin_num)
            {
                sendError(s, ERR_NOT_ENOUGH);
                return;
            }
            long move = req.flag == 0 ? req.coin_num : -(long)req.coin_num;
            user.Coin -= move;
            user.BankCoin += move;
            AccessBankCoinRespone msg = new AccessBankCoinRespone();
            msg.uin = user.Uin;
            msg.coin = (uint)user.Coin;
            msg.bank_coin = (uint)user.BankCoin;
            s.Send(msg);
        }

        /// <summary>
        /// Moves bank coins to the player named by uin or nick. Each side hears its new bank
        /// balance as a 110011 type 2, which is how the sender's client learns the transfer is done.
        /// </summary>
        void onGiveBankCoin(Session s, byte[] frame)
        {
            GiveBankCoinRequest req = new GiveBankCoinRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null || req.passwd != user.BankPassword)
            {
                sendError(s, ERR_BANK_PASSWORD);
                return;
            }
            uint targetUin;
            User target = uint.TryParse(req.target_name, out targetUin) ? State.FindUser(targetUin) : null;
            if (target == null)
            {
                foreach (User u in State.Users.Values)
                {
                    if (u.Nick == req.target_name)
                        target = u;
                }
            }
            if (target == null || target == user)
            {
                sendError(s, ERR_NO_SUCH_PLAYER);
                return;
            }
            if (user.BankCoin < req.coin_num)
            {
                sendError(s, ERR_NOT_ENOUGH);
                return;
            }
            user.BankCoin -= req.coin_num;
            target.BankCoin += req.coin_num;
            s.Send(new AccountRespone { uin = user.Uin, type = 2, number = (uint)user.BankCoin });
            Session other = findSession(target.Uin);
            if (other != null)
                other.Send(new AccountRespone { uin = target.Uin, type = 2, number = (uint)target.BankCoin });
            Log("transfer " + req.coin_num + " bank coins from " + user.Uin + " to " + target.Uin);
        }

        void onModifyBankPassWd(Session s, byte[] frame)
        {
            ModifyBankPassWdRequest req = new ModifyBankPassWdRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null || req.old_passwd != user.BankPassword)
            {
                sendError(s, ERR_BANK_PASSWORD);
                return;
            }
            user.BankPassword = req.new_passwd;
            ModifyBankPassWdRespone msg = new ModifyBankPassWdRespone();
            msg.uin = user.Uin;
            s.Send(msg);
        }

        // No SMS goes out here: the code is in the log and in the user's state.
        void onVerifyCode(Session s, byte[] frame)
        {
            VerifyCodeRequest req = new VerifyCodeRequest(frame);
            User user = State.FindUser(req.uin);
            VerifyCodeRespone msg = new VerifyCodeRespone();
            msg.uin = req.uin;
            if (user != null)
            {
                user.VerifyCode = (uint)new Random().Next(1000, 10000);
                Log("sms to " + req.msisdn + ": verify code " + user.VerifyCode);
            }
            s.Send(msg);
        }

        /// <summary>
        /// Takes one of the item out of the bag into a new order under review (status "0"), whose
        /// item_name is the item type id, as BagPanel reads it.
        /// </summary>
        bool useItem(User user, uint itemTypeId)
        {
            PkgInfo pkg = user.Items.Find(p => p.item_typeid == itemTypeId);
            if (pkg == null)
                return false;
            if (--pkg.num == 0)
                user.Items.Remove(pkg);
            user.ItemOrders.Add(new OrderInfo { order_id = (uint)(user.ItemOrders.Count + 1), item_name = itemTypeId.ToString(),
                order_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), status = "0" });
            return true;
        }

        void onUseTelFareItem(Session s, byte[] frame)
        {
            UseTelFareItemRequest req = new UseTelFareItemRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null || user.VerifyCode == 0 || req.verify_code != user.VerifyCode)
            {
                sendError(s, ERR_VERIFY_CODE);
                return;
            }
            if (!useItem(user, req.item_typeid))
            {
                sendError(s, ERR_NOT_ENOUGH);
                return;
            }
            user.VerifyCode = 0;
            UseTelFareItemRespone msg = new UseTelFareItemRespone();
            msg.uin = req.uin;
            msg.item_typeid = req.item_typeid;
            s.Send(msg);
        }

        void onUseObjectItem(Session s, byte[] frame)
        {
            UseObjectItemRequest req = new UseObjectItemRequest(frame);
            User user = State.FindUser(req.uin);
            if (user == null || !useItem(user, req.item_typeid))
            {
                sendError(s, ERR_NOT_ENOUGH);
                return;
            }
            UseObjectItemRespone msg = new UseObjectItemRespone();
            msg.uin = req.uin;
            msg.item_typeid = req.item_typeid;
            s.Send(msg);
        }

        void onOrderInfo(Session s, byte[] frame)
        {
            OrderInfoRequest req = new OrderInfoRequest(frame);
            OrderInfoRespone msg = new OrderInfoRespone();
            User user = State.FindUser(req.uin);
            if (user != null)
                msg.order_list.AddRange(user.ItemOrders);
            s.Send(msg);
        }
    }
}
