// Part of the game-server stand-in: the state of the money group (shop, recharge, VIP gifts and
// discount packages, gift shop, CD keys, bank, bag orders).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using FishStructs;

namespace GameServer
{
    public partial class User
    {
        // A new user's bank password, until the user changes it.
        public const string DEFAULT_BANK_PASSWORD = "123456";

        public string BankPassword = DEFAULT_BANK_PASSWORD;
        public bool FirstChargeBought;
        // The discount gift of the last recharge check (10369), null after a plain one (10069).
        public DiscountGift CheckedGift;
        // recharge_id -> discount gifts bought.
        public Dictionary<uint, uint> GiftsBought = new Dictionary<uint, uint>();
        public List<string> CdKeysUsed = new List<string>();
        public List<OrderInfo> ItemOrders = new List<OrderInfo>();
        // The code the last 10071 sent by SMS, 0 when none is pending.
        public uint VerifyCode;
        public bool HeartbeatPaused;
        // The order of the last Ping++ charge (11000).
        public string PingOrder = string.Empty;
        public string GiftShopToken = string.Empty;
    }

    public class CdKey
    {
        public List<RewardInfo> Rewards = new List<RewardInfo>();
        public bool Expired;
        // Taken by whoever redeems it first; otherwise each user may redeem it once.
        public bool SingleUse;
        public uint UsedBy;
    }

    public partial class GameState
    {
        public List<ShopInfo> ShopItems = new List<ShopInfo>();
        // tDictVipRecharge rows by Recharge_id.
        public Dictionary<uint, Dictionary<string, string>> Recharges = new Dictionary<uint, Dictionary<string, string>>();
        // tDictVipGift rows by VIP level.
        public Dictionary<uint, Dictionary<string, string>> VipGifts = new Dictionary<uint, Dictionary<string, string>>();
        // tDictItem rows by ITEM_TYPEID.
        public Dictionary<uint, Dictionary<string, string>> ItemTable = new Dictionary<uint, Dictionary<string, string>>();
        public Dictionary<uint, uint> VipExp = new Dictionary<uint, uint>();
        public Dictionary<string, string> Texts = new Dictionary<string, string>();
        public List<GiftShopInfo> GiftShop = new List<GiftShopInfo>();
        // Gift shop item -> its price in tickets.
        public Dictionary<uint, uint> GiftShopPrices = new Dictionary<uint, uint> { { 1004, 100 }, { 1006, 50 }, { 1007, 300 } };
        // The discount gifts on offer; num is how many one user may buy. Prices are in hundredths.
        public List<DiscountGift> DiscountGifts = new List<DiscountGift>
        {
            new DiscountGift { recharge_id = 11, price = 99, num = 1, reward = "2:12000", addreward = 2000, pos = 1 },
            new DiscountGift { recharge_id = 12, price = 600, num = 3, reward = "1:80", addreward = 20, pos = 2 },
        };
        public Dictionary<string, CdKey> CdKeys = new Dictionary<string, CdKey>
        {
            { "FISH2024", new CdKey { Rewards = { new RewardInfo { itemType = 2, quantity = 5000 }, new RewardInfo { itemType = 3, quantity = 10 } } } },
            { "FISHVIP", new CdKey { SingleUse = true, Rewards = { new RewardInfo { itemType = 1, quantity = 50 } } } },
            { "FISH2019", new CdKey { Expired = true, Rewards = { new RewardInfo { itemType = 2, quantity = 1000 } } } },
        };

        public void LoadMoneyTables()
        {
            foreach (Dictionary<string, string> row in readTable("tDictShop"))
            {
                ShopItems.Add(new ShopInfo
                {
                    item_typeid = uint.Parse(row["ITEM_TYPEID"]),
                    type = uint.Parse(row["TYPE"]),
                    pos = row["POS"],
                    item_label = uint.Parse(row["ITEM_LABEL"]),
                    currency = uint.Parse(row["CURRENCY"]),
                    price = uint.Parse(row["PRICE"]),
                    discount = uint.Parse(row["DISCOUNT"]),
                    reward_coin = uint.Parse(row["REWARD_COIN"]),
                    term = row["TERM"]
                });
            }
            foreach (Dictionary<string, string> row in readTable("tDictVipRecharge"))
                Recharges[uint.Parse(row["Recharge_id"])] = row;
            foreach (Dictionary<string, string> row in readTable("tDictVipGift"))
                VipGifts[uint.Parse(row["VIP"])] = row;
            foreach (Dictionary<string, string> row in readTable("tDictItem"))
                ItemTable[uint.Parse(row["ITEM_TYPEID"])] = row;
            foreach (Dictionary<string, string> row in readTable("tDictVip"))
                VipExp[uint.Parse(row["VIP_LEVEL"])] = uint.Parse(row["VIP_EXP"]);
            string text = File.ReadAllText(Path.Combine(DataDir, "tDictLanguage.json"));
            foreach (List<string> pair in JsonSerializer.Deserialize<List<List<string>>>(text))
                Texts[pair[0]] = pair[1];
            // The gift shop sells tDictGiftShop's items for tickets, each at its price here.
            foreach (Dictionary<string, string> row in readTable("tDictGiftShop"))
            {
                uint id = uint.Parse(row["ITEM_TYPEID"]);
                Dictionary<string, string> item = ItemTable[id];
                GiftShop.Add(new GiftShopInfo
                {
                    itemTypeid = id,
                    itemName = Text(item["NAME_KEY"]),
                    itemClass = uint.Parse(item["ITEM_CLASS"]),
                    type = 1,
                    pos = row["shopkey"],
                    currency = 3,
                    price = GiftShopPrices[id],
                    pngUrl = item["PNG_RESID"]
                });
            }
        }

        public string Text(string key)
        {
            string text;
            return Texts.TryGetValue(key, out text) ? text : string.Empty;
        }

        /// <summary>
        /// The highest level whose VIP_EXP (in hundredths, as total_recharge) the total reaches.
        /// </summary>
        public uint VipLevelOf(uint totalRecharge)
        {
            uint vip = 0;
            foreach (var level in VipExp)
            {
                if (totalRecharge >= level.Value && level.Key > vip)
                    vip = level.Key;
            }
            return vip;
        }
    }
}
