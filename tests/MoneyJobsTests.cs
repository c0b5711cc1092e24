extern alias server;
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using GameServer = server::GameServer;
using ServerStructs = server::FishStructs;

// Jobs 23-32 of the survey (shop and recharge, first charge, VIP, discount packages, the pay
// channel chooser, the web gift shop, CD keys, the bank and the bag), run from the start as a
// person runs them, and the rules they rest on. Billing answers unpaid: only MarkPaid pays.
public class MoneyJobsTests : ProgramTest
{
    const string Common = "GameManager/UIRoot/UI_Common";
    const string Shop = Common + "/ShopPanel/Window";
    const string Storage = "GameManager/UIRoot/UI_Hall/SubWindow/StoragePanel";
    const string Packages = Common + "/VipPackagePanel/Window/Background/BottomBackground/ScrollView";
    const string Items = Common + "/BagPanel/Window/PanelItem";
    const string Activity = "GameManager/UIRoot/UI_Hall/ActivityPanel";
    const string CdKey = Activity + "/CdkeySprite";
    // What SDKBase shows for a cancelled payment, the Google Play stand-in's answer.
    const string PayCancelled = "支付取消";

    // Logs in; LogIn waits for the client's own hop from the hall to the room list, which would
    // close a window opened before it.
    static void LogInToRooms(string uid, string stones = "0")
    {
        LogIn(uid, string.Empty, stones);
    }

    static GameServer.Order LastOrder()
    {
        lock (s_server.State)
        {
            Assert.NotEmpty(s_server.State.Orders);
            return s_server.State.Orders[s_server.State.Orders.Count - 1];
        }
    }

    // The server's user, the server started first when a test sets the user up before login.
    static GameServer.User ServerUser(uint uin)
    {
        StartServer();
        lock (s_server.State)
        {
            return s_server.State.GetOrAddUser(uin);
        }
    }

    // Confirms the notice at hand and shows what the next one says.
    static string Confirm(string next, float seconds = 5)
    {
        Run("click " + Notify + "/BtnConfirm");
        return WaitFor(Notify, next, seconds);
    }

    // Job 23: the shop lists the recharge rows of the server's shop list; an item's order stays
    // unpaid (the Play stand-in cancels) and nothing is credited until the order is paid, when
    // the recharge result comes and shows.
    [Fact]
    public void ShopItemIsCreditedOnlyOnceItsOrderIsPaid()
    {
        if (RunElsewhere())
            return;
        LogInToRooms("5101");
        Run("click " + Hall + "/widgetButtonShop");
        string shop = WaitFor(Shop, "300钻石", 5);
        Assert.Contains("PriceLabel  UILabel=\"30" + LanguageMgr.getValue(130173) + "\"", shop);

        Run("click " + Shop + "/Scroll View/Grid/item102");
        Assert.Contains(LanguageMgr.getValue(130150), Run("show " + Notify));
        Assert.Contains(PayCancelled, Confirm(PayCancelled));
        Assert.Equal(30u, new FishStructs.RechargeCheckRequest(ServerSaw(10069)).money);
        GameServer.Order order = LastOrder();
        Assert.Equal("/thirdpay.aspx", order.Page);
        Assert.Equal(30, order.Amount);
        Assert.False(order.Paid);
        Assert.Equal(0, ServerUser(5101).Money);
        Assert.Contains("moneyLabel  UILabel=\"0\"", Run("show " + Hall));

        Run("click " + Notify + "/BtnConfirm");
        Assert.True(s_server.MarkPaid(order.Id));
        Assert.Contains(LanguageMgr.getValue(130360), WaitFor(Notify, LanguageMgr.getValue(130360), 5));
        string hall = Run("show " + Hall);
        Assert.Contains("moneyLabel  UILabel=\"300\"", hall);
        Assert.Contains("vipLabel  UILabel=\"2\"", hall);
        Run("click " + Shop + "/Toggle/toggle1");
        Assert.Single(Regex.Matches(Run("show " + Shop + "/Toggle"), "UIToggle=\"True\""));
    }

    // Job 24: the first-charge offer shows the extra gifts of its recharge row; backing out of
    // the confirmation sends nothing, confirming checks its price, and once paid the row's
    // diamonds and gifts are credited and the offer is bought.
    [Fact]
    public void FirstChargeOfferChecksItsPriceAndPaysItsGifts()
    {
        if (RunElsewhere())
            return;
        LogInToRooms("5102");
        Run("click " + Hall + "/btnFirstRecharge");
        string panel = WaitFor(Common + "/FirstChargePanel/Window", "5000", 5);
        Assert.Contains("ItemValueLabel  UILabel=\"5000\"", panel);
        Assert.Contains("ItemValueLabel  UILabel=\"20\"", panel);

        Run("click " + Common + "/FirstChargePanel/Window/BtnComfirm");
        Run("click " + Notify + "/BtnCancel");
        Run("wait 0.5");
        lock (s_server.State)
        {
            Assert.DoesNotContain(s_server.State.Requests, r => r.Id == 10069);
        }

        Run("click " + Common + "/FirstChargePanel/Window/BtnComfirm");
        Assert.Contains(PayCancelled, Confirm(PayCancelled));
        Assert.Equal(6u, new FishStructs.RechargeCheckRequest(ServerSaw(10069)).money);
        Run("click " + Notify + "/BtnConfirm");
        s_server.MarkPaid(LastOrder().Id);
        WaitFor(Notify, LanguageMgr.getValue(130360), 5);
        string hall = Run("show " + Hall);
        Assert.Contains("moneyLabel  UILabel=\"60\"", hall);
        Assert.Contains("ticketLabel  UILabel=\"20\"", hall);
        Assert.True(ServerUser(5102).FirstChargeBought);
        Assert.Equal(GameServer.GameState.START_COINS + 5000, ServerUser(5102).Coin);
    }

    // Job 25: the VIP panel shows the level and what is left to recharge; the VIP gift costs its
    // price less the discount in tickets: too few tickets asks to go and win some, enough buys
    // the gift into the bag and closes the gift window.
    [Fact]
    public void VipPanelShowsTheLevelAndTheGiftNeedsEnoughTickets()
    {
        if (RunElsewhere())
            return;
        ServerUser(5103).Ticket = 50;
        ServerUser(5103).TotalRecharge = 200;
        LogInToRooms("5103");
        Run("click " + Hall + "/btnVip");
        string vip = WaitFor(Common + "/RechargePanel", "VIP1", 5);
        Assert.Contains("vipLevelLabel  UILabel=\"0\"", vip);
        Assert.Contains("nextLevelLabel  UILabel=\"" + string.Format(LanguageMgr.getValue(140882), 4, 1) + "\"", vip);

        // The gift's button is always hidden (VipInfoWidget.showVipRewardButton), so the gift window
        // is opened as the button would.
        VipGift.Instance.show(true);
        Assert.Contains("priceLabel  UILabel=\"现价" + LanguageMgr.getValue(130045) + "80\"", Run("show " + Common + "/VipGift"));
        Run("click " + Common + "/VipGift/BtnPurchase");
        Assert.Contains(LanguageMgr.getValue(140888), Confirm(LanguageMgr.getValue(140888)));
        Assert.Equal(1u, new FishStructs.ReceiveVipRewardRequest(ServerSaw(10065)).vip_level);
        Run("click " + Notify + "/BtnCancel");

        ServerUser(5103).Ticket = 100;
        Run("click " + Common + "/VipGift/BtnPurchase");
        Assert.Contains(LanguageMgr.getValue(140886), Confirm(LanguageMgr.getValue(140886)));
        Assert.DoesNotContain("BtnPurchase", Run("show " + Common + "/VipGift"));
        Assert.Contains("ticketLabel  UILabel=\"20\"", WaitFor(Hall, "ticketLabel  UILabel=\"20\"", 2));
        Assert.Contains(ServerUser(5103).Items, p => p.item_typeid == 1005);
    }

    // Job 26: the discount packages list each gift's content and what is left to buy; a sold-out
    // gift cannot be tapped; a gift's order is for its price, and once paid the gift is credited
    // and the list shows one fewer left.
    [Fact]
    public void DiscountPackageIsBoughtThroughItsOrderAndCountsDown()
    {
        if (RunElsewhere())
            return;
        ServerUser(5104).GiftsBought[11] = 1;
        LogInToRooms("5104");
        // The login's list stays up until this opening's list replaces it.
        Run("click " + Hall + "/btnVipPackage");
        Run("wait 1");
        string list = WaitFor(Packages, "ActivityDataCell1", 5);
        Assert.Contains("Label  UILabel=\"" + LanguageMgr.getValue(150076) + "\"", list);
        Assert.Contains("CountLabel  UILabel=\"" + LanguageMgr.getValue(150074) + "3" + LanguageMgr.getValue(130189) + "\"", list);
        Assert.Contains("Label  UILabel=\"$6" + LanguageMgr.getValue(150077) + "\"", list);
        Assert.StartsWith("locked", Run("click " + Packages + "/ActivityDataCell0/Background/BtnBuy"));

        Run("click " + Packages + "/ActivityDataCell1/Background/BtnBuy");
        Assert.Contains(LanguageMgr.getValue(130148), Run("show " + Notify));
        Assert.Contains(PayCancelled, Confirm(PayCancelled));
        Assert.Equal(12u, new FishStructs.RechargeCheckExRequest(ServerSaw(10369)).recharge_id);
        Assert.Equal(600, LastOrder().Amount);
        Run("click " + Notify + "/BtnConfirm");

        s_server.MarkPaid(LastOrder().Id);
        WaitFor(Notify, LanguageMgr.getValue(130360), 5);
        Assert.Contains("moneyLabel  UILabel=\"80\"", Run("show " + Hall));
        Run("click " + Notify + "/BtnConfirm");
        Run("click " + Common + "/VipPackagePanel/Window/Background/TopBackground/window/BtnClose");
        Run("wait 1");
        Run("click " + Hall + "/btnVipPackage");
        string after = WaitFor(Packages + "/ActivityDataCell1", "2" + LanguageMgr.getValue(130189), 5);
        Assert.Contains(LanguageMgr.getValue(150074) + "2" + LanguageMgr.getValue(130189), after);
        // The $6 paid reads against level 2's $30, both in whole units.
        Assert.Contains("Label  UILabel=\"6/30\"", Run("show " + Common + "/VipPackagePanel/Window/Background/TopBackground/window/ProgressBar"));
    }

    // Job 27: after a recharge check, a channel of the chooser asks the server for a charge of the
    // checked price; the Ping++ stand-in cancels, the result goes back and the order stays unpaid.
    [Fact]
    public void PayChannelChargesTheCheckedPriceAndTheChargeStaysUnpaid()
    {
        if (RunElsewhere())
            return;
        LogInToRooms("5105");
        Run("click " + Hall + "/widgetButtonShop");
        WaitFor(Shop, "60钻石", 5);
        Run("click " + Shop + "/Scroll View/Grid/item101");
        Confirm(PayCancelled);
        Run("click " + Notify + "/BtnConfirm");

        // Nothing in the tree opens the chooser (no caller of showPanel(true)); it is opened as its
        // caller would.
        PinppPayChannel.instance.showPanel(true);
        Run("click " + Common + "/PinppPayChannel/Window/WechatBtn");
        Run("wait 0.5");
        FishStructs.PingPayResultRequest result = new FishStructs.PingPayResultRequest(ServerSaw(11001));
        Assert.Equal("cancel", result.data);
        FishStructs.PingClientRechargeRequest charge = new FishStructs.PingClientRechargeRequest(ServerSaw(11000));
        Assert.Equal("wx", charge.channel);
        Assert.Equal(6u, charge.money);
        GameServer.Order order = LastOrder();
        Assert.Equal("ping++", order.Page);
        Assert.False(order.Paid);
        Assert.DoesNotContain("Window", Run("show " + Common + "/PinppPayChannel"));
        Assert.Contains("moneyLabel  UILabel=\"0\"", Run("show " + Hall));
    }

    // Job 28: the recharge button opens the server's gift shop page in the web view with the
    // login's token, the heartbeat is paused and Escape held back while it is open; closing the
    // page resumes the heartbeat.
    [Fact]
    public void GiftShopPageOpensWithItsTokenAndPausesTheHeartbeat()
    {
        if (RunElsewhere())
            return;
        LogInToRooms("5106");
        Run("click " + Hall + "/btnRecharge");
        string view = WaitFor("WebViewObject", "giftshop", 5);
        GameServer.User user = ServerUser(5106);
        Assert.Contains("UniWebView=\"http://127.0.0.1:" + s_server.HttpPort + "/giftshop.aspx?uin=5106&token=" + user.GiftShopToken + "\"", view);
        Assert.NotEmpty(user.GiftShopToken);
        Assert.Equal(5106u, new FishStructs.protoPauseHeartbeatRequest(ServerSaw(10312)).uin);
        Assert.True(user.HeartbeatPaused);

        Run("key Escape");
        Run("wait 0.3");
        Assert.DoesNotContain(LanguageMgr.getValue(130001), Run("show " + Notify));

        Run("click WebViewObject");
        Assert.Equal(5106u, new FishStructs.protoResumeHeartbeatRequest(ServerSaw(10313)).uin);
        Run("wait 0.3");
        Assert.False(user.HeartbeatPaused);
        Assert.StartsWith("no object", Run("show WebViewObject"));
        Run("key Escape");
        Assert.Contains(LanguageMgr.getValue(130001), WaitFor(Notify, LanguageMgr.getValue(130001), 2));
    }

    // Job 29: the ticket button opens the exchange panel on the server's gift shop list; an item
    // that is not gold or diamonds has only the item exchange's button; with too few tickets the
    // exchange fails, with enough it takes the price and puts the item in the bag.
    [Fact]
    public void ExchangePanelTradesTicketsForAnItemOnlyWhenThereAreEnough()
    {
        if (RunElsewhere())
            return;
        const string Exchange = Common + "/ExchangePanel";
        const string PhoneCredit = Exchange + "/Window/ItemPanel1/scrollView/itemPrefab(Clone)1";
        LogInToRooms("5109");
        Run("click " + Hall + "/btnTicketAdd");
        Assert.Contains("PriceLabel  UILabel=\"50\"", WaitFor(PhoneCredit, "10元话费", 5));
        Run("click " + PhoneCredit);
        string item = WaitFor(Exchange, "可充值", 5);
        Assert.Contains("itemDesLabel  UILabel=\"可充值10元话费\"", item);
        Assert.DoesNotContain("btnExchange\n", item.Replace("\r", string.Empty));
        Run("click " + Exchange + "/itemInfoWin/ContainOther/btnExchange_1");
        Assert.Contains(LanguageMgr.getValue(130374), WaitFor(Notify, LanguageMgr.getValue(130374), 5));

        GameServer.User user = ServerUser(5109);
        lock (s_server.State)
        {
            user.Ticket = 80;
        }
        Run("click " + Notify + "/BtnConfirm");
        Run("click " + PhoneCredit);
        Run("click " + Exchange + "/itemInfoWin/ContainOther/btnExchange_1");
        Assert.Contains(LanguageMgr.getValue(130375), WaitFor(Notify, LanguageMgr.getValue(130375), 5));
        Assert.Equal(30, user.Ticket);
        Assert.Contains(user.Items, item => item.item_typeid == 1006);
    }

    // Job 30: the CD-key box is the activity panel's CD-key page, shown by its tab; an empty key is
    // sent and refused as unknown; a good key shows its rewards and credits them; the same key
    // again is refused as used by this player; a second good key shows its own rewards.
    [Fact]
    public void CdKeyShowsItsRewardsOnceAndRefusesAnEmptyKey()
    {
        if (RunElsewhere())
            return;
        LogInToRooms("5107");
        Assert.DoesNotContain("ExchangeCdKey", Run("show " + Common));
        Run("click " + Hall + "/btnActivity");
        // The server's fourth activity is the CD-key one.
        string tab = Activity + "/ToggleScrollView/ActivityButtonToggle3";
        Assert.Contains("Label  UILabel=\"Redeem Code\"", WaitFor(tab, "Redeem Code", 5));
        Assert.DoesNotContain("CdkeySprite", Run("show " + Activity));
        Run("click " + tab);
        Run("click " + CdKey + "/btnCdKey");
        Assert.Contains(LanguageMgr.getValue(150045), WaitFor(Notify, LanguageMgr.getValue(150045), 5));
        Assert.Equal(string.Empty, new FishStructs.protoUseGiftRequest(ServerSaw(10356)).key);
        Run("click " + Notify + "/BtnConfirm");

        Run("type " + CdKey + "/cdkInput  FISH2024 ");
        Run("click " + CdKey + "/btnCdKey");
        string rewards = WaitFor(Common + "/CdKeyNotifyWindow/Window", "5000", 5);
        Assert.Contains("Label  UILabel=\"" + LanguageMgr.getValue(150044) + "\"", rewards);
        Assert.Contains("numDes  UILabel=\"5000\"", rewards);
        Assert.Contains("numDes  UILabel=\"10\"", rewards);
        Assert.Equal("FISH2024", new FishStructs.protoUseGiftRequest(ServerSaw(10356)).key);
        Assert.Contains("ticketLabel  UILabel=\"10\"", WaitFor(Hall, "ticketLabel  UILabel=\"10\"", 2));
        Run("click " + Common + "/CdKeyNotifyWindow/Window/BtnConfirm");

        Run("type " + CdKey + "/cdkInput FISH2024");
        Run("click " + CdKey + "/btnCdKey");
        Assert.Contains(LanguageMgr.getValue(150048), WaitFor(Notify, LanguageMgr.getValue(150048), 5));
        Assert.Equal(10, ServerUser(5107).Ticket);
        Run("click " + Notify + "/BtnConfirm");

        Run("type " + CdKey + "/cdkInput FISHVIP");
        Run("click " + CdKey + "/btnCdKey");
        Assert.Contains("numDes  UILabel=\"50\"", WaitFor(Common + "/CdKeyNotifyWindow/Window", "numDes", 5));
    }

    // Job 31: a wrong bank password moves nothing; the right one deposits and withdraws; new
    // passwords that differ are caught before sending; a transfer reaches the other player and
    // completes on the bank notice; the password changes.
    [Fact]
    public void BankMovesCoinsOnlyWithItsPassword()
    {
        if (RunElsewhere())
            return;
        ServerUser(5108).Coin = 500000;
        ServerUser(5109).Nick = "Friend5109";
        LogInToRooms("5108");
        Run("click " + Hall + "/widgetButtonCharge");
        WaitFor(Storage, "500000", 5);

        Run("type " + Storage + "/widgetInputBankNum 300000");
        Run("type " + Storage + "/widgetInputBankPassword 654321");
        Run("click " + Storage + "/widgetButtonBankSave");
        Run("wait 0.5");
        Assert.Equal("654321", new FishStructs.AccessBankCoinRequest(ServerSaw(10061)).passwd);
        Assert.Contains("LabelMessage", Run("show " + Notify));
        Assert.Contains("widgetLabelBankStorageGold  UILabel=\"0\"", Run("show " + Storage));
        Run("click " + Notify + "/BtnConfirm");

        Run("type " + Storage + "/widgetInputBankPassword " + GameServer.User.DEFAULT_BANK_PASSWORD);
        Run("click " + Storage + "/widgetButtonBankSave");
        string bank = WaitFor(Storage, "widgetLabelBankStorageGold  UILabel=\"300000\"", 5);
        Assert.Contains("widgetLabelBankCurrentGold  UILabel=\"200000\"", bank);
        Assert.Contains("goldLabel  UILabel=\"20" + LanguageMgr.getValue(130056) + "\"", Run("show " + Hall));

        Run("type " + Storage + "/widgetInputTransferID Friend5109");
        Run("type " + Storage + "/widgetInputTransferNum 250000");
        Run("type " + Storage + "/widgetInputTransferPassword " + GameServer.User.DEFAULT_BANK_PASSWORD);
        Run("click " + Storage + "/widgetButtonTransfer");
        Assert.Contains(LanguageMgr.getValue(130210), WaitFor(Notify, LanguageMgr.getValue(130210), 5));
        Assert.Contains("widgetLabelTransferStorageGold  UILabel=\"50000\"", Run("show " + Storage));
        Assert.Equal(250000, ServerUser(5109).BankCoin);
        Run("click " + Notify + "/BtnConfirm");

        Run("type " + Storage + "/widgetLabelOldPassword " + GameServer.User.DEFAULT_BANK_PASSWORD);
        Run("type " + Storage + "/widgetLabelNewPassword1 888888");
        Run("type " + Storage + "/widgetLabelNewPassword2 888889");
        Run("click " + Storage + "/widgetButtonChangePsw");
        Assert.Contains(LanguageMgr.getValue(130206), Run("show " + Notify));
        Run("click " + Notify + "/BtnConfirm");
        Run("type " + Storage + "/widgetLabelNewPassword1 888888");
        Run("type " + Storage + "/widgetLabelNewPassword2 888888");
        Run("click " + Storage + "/widgetButtonChangePsw");
        Assert.Contains(LanguageMgr.getValue(130233), WaitFor(Notify, LanguageMgr.getValue(130233), 5));
        Assert.Equal("888888", ServerUser(5108).BankPassword);
    }

    // Job 32: the bag lists the login's items by name; phone credit needs the SMS code (a missing
    // one is caught before sending), goods need an address and a consignee; each use takes the
    // item out and the order tab lists the orders under review.
    [Fact]
    public void BagUsesPhoneCreditAndGoodsIntoOrders()
    {
        if (RunElsewhere())
            return;
        GameServer.User user = ServerUser(5110);
        user.Items.Add(new ServerStructs.PkgInfo { item_id = 1, item_typeid = 1006, num = 2 });
        user.Items.Add(new ServerStructs.PkgInfo { item_id = 2, item_typeid = 1007, num = 1 });
        LogInToRooms("5110");
        Run("click " + Hall + "/btnKnapsack");
        string bag = WaitFor(Items, "保温杯", 5);
        Assert.Contains("Name  UILabel=\"10元话费\"", bag);
        Assert.Contains("Count  UILabel=\"2\"", bag);
        // The item names come from the gift shop list, which the bag asks for first.
        Assert.Equal(5110u, new FishStructs.GiftShopListRequest(ServerSaw(10370)).uin);

        Run("click " + Items + "/Scroll View/Grid/prefabItem(Clone)00");
        Run("type " + Items + "/WindowPhone/Phone 13800138000");
        Run("click " + Items + "/WindowPhone/BtnIC");
        Assert.Contains(LanguageMgr.getValue(130101), Run("show " + Notify));
        Assert.Equal("13800138000", new FishStructs.VerifyCodeRequest(ServerSaw(10071)).msisdn);
        Run("click " + Notify + "/BtnConfirm");
        Run("click " + Items + "/WindowPhone/BtnCommit");
        Assert.Contains(LanguageMgr.getValue(130102), Run("show " + Notify));
        Run("click " + Notify + "/BtnConfirm");
        Run("type " + Items + "/WindowPhone/IdentifyingCode " + user.VerifyCode);
        Run("click " + Items + "/WindowPhone/BtnCommit");
        // The item list comes back once the use is answered.
        Assert.DoesNotContain("Count", WaitFor(Items + "/Scroll View", "保温杯", 5));

        Run("click " + Items + "/Scroll View/Grid/prefabItem(Clone)01");
        Run("type " + Items + "/WindowAddress/Address 1 Harbour Road");
        Run("type " + Items + "/WindowAddress/Consignee Li Lei");
        Run("click " + Items + "/WindowAddress/BtnCommit");
        Assert.DoesNotContain("保温杯", WaitFor(Items + "/Scroll View", "10元话费", 5));
        Assert.Equal("1 Harbour Road", new FishStructs.UseObjectItemRequest(ServerSaw(10078)).address);

        Run("click " + Common + "/BagPanel/Window/ToggleOrder");
        string orders = WaitFor(Common + "/BagPanel/Window/PanelOrder", "prefabOrder(Clone)01", 5);
        Assert.Contains("Name  UILabel=\"保温杯\"", orders);
        Assert.Contains("Status  UILabel=\"" + LanguageMgr.getValue(130385) + "\"", orders);
    }

    // The migu channel keeps shop items priced up to 100 (ShopManager) and discount gifts priced
    // under 100 (DataVipPackage); other channels keep everything.
    [Fact]
    public void MiguChannelCapsShopItemsAndDiscountGiftsAtTheirBounds()
    {
        if (RunElsewhere())
            return;
        StartServer();
        lock (s_server.State)
        {
            s_server.State.ShopItems.Find(i => i.item_typeid == 1).price = 100;
            s_server.State.ShopItems.Find(i => i.item_typeid == 2).price = 101;
            s_server.State.DiscountGifts[0].price = 99;
            s_server.State.DiscountGifts[1].price = 100;
        }
        LogInToRooms("5111");
        Global.channel = "migu";
        // The shop opens on the list that the discount gifts fetched last.
        Run("click " + Hall + "/btnVipPackage");
        Run("wait 1");
        string gifts = WaitFor(Packages, "ActivityDataCell0", 5);
        Assert.Contains("$0.99", gifts);
        Assert.DoesNotContain("ActivityDataCell1", gifts);
        Run("click " + Common + "/VipPackagePanel/Window/Background/TopBackground/window/BtnClose");
        Run("wait 1.5");

        Run("click " + Hall + "/widgetButtonShop");
        string shop = WaitFor(Shop, "60钻石", 5);
        Assert.DoesNotContain("300钻石", shop);
        Assert.DoesNotContain("1980钻石", shop);
        Assert.Contains("980钻石", shop);
        Run("click " + Shop + "/BtnClose");
        Run("wait 1.5");

        Global.channel = "local";
        Run("click " + Hall + "/btnVipPackage");
        Assert.Contains("ActivityDataCell1", WaitFor(Packages, "ActivityDataCell1", 5));
    }
}
