/*
 * Keeps the recharge shop list and the exchange item list sent by the game server, and sends
 * purchase and exchange requests. Each req method builds a request carrying the player's uin and
 * sends it. The matching _rec handler, registered in init, parses the reply and then refills
 * shopInfoList or exchangeItemList or shows a result message. The exchange result handlers look up
 * the item's price in exchangeItemList, so that list must be loaded by reqObjectShopListRequest
 * first or the reported sum is 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using FishStructs;

public class ShopManager : Singleton<ShopManager>
{
    public uint itemID;
    /// <summary>
    /// Set by reqShopList and read when the list arrives, to decide whether to open the shop
    /// window.
    /// </summary>
    private ShopListRequestType shopListRequestType = ShopListRequestType.Shop;

    public List<ShopInfo> shopInfoList = new List<ShopInfo>();
    public List<ShopInfo> exchangeItemList = new List<ShopInfo>();
    public ShopManager()
    {
    }

    protected override void init()
    {
        MessageManager.register(110050, this._recBuyItem);
        MessageManager.register(110051, this._recShopList);
        MessageManager.register(110080, this._recObjectShopListRespone);
        MessageManager.register(110070, this._recBuyObjectItemRespone);
        MessageManager.register(110303, this._recBuyItemRespone);
    }

    /// <summary>
    /// 兑换道具初始化
    /// </summary>
    private void initExchangeItemList()
    {
    }

    private void _recBuyItem(int id, byte[] buff)
    {
        BuyItemRespone buyItemRespone = new BuyItemRespone(buff);

        int price = 0;
        int len = shopInfoList.Count;
        for(int i=0;i<len;i++)
        {
            if(shopInfoList[i].item_typeid == buyItemRespone.item_typeid)
            {
                price = (int)shopInfoList[i].price;
            }
        }

        // The message shown is the same whatever the response contains.
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130373), NotifyType.confirm);
    }

    /// <summary>
    /// 充值
    /// </summary>
    /// <param name="itemID"></param>
    public void reqBuyItem(uint itemID)
    {
        BuyItemRequest request = new BuyItemRequest();
        request.uin = Global.userInfo.uin;
        request.item_typeid = itemID;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
        // itemID is recorded after the send and keeps the last item requested.
        this.itemID = itemID;
    }



    private void _recShopList(int id, byte[] buff)
    {
        // The list is replaced, not merged, on each response.
        shopInfoList.Clear();
        WaitWindow.instance.hide();
        ShopListRespone respone = new ShopListRespone(buff);
        int len = respone.shop_list.Count;
        for (int i = 0; i < len; i++)
        {
            QWDebug.Log(string.Format("price = {0}:{1}",respone.shop_list[i].pos,respone.shop_list[i].price));
            // On the migu channel only entries priced at most 100 are kept, so a price of 100 is
            // listed and 101 is dropped.
            if (Global.channel.Equals("migu"))
            {
                if (respone.shop_list[i].price <= 100)
                {
                    shopInfoList.Add(respone.shop_list[i]);
                }
            }
            else
            {
                shopInfoList.Add(respone.shop_list[i]);
            }
        }

        // A list requested with any other type only refreshes shopInfoList, without changing the
        // window.
        if (shopListRequestType == ShopListRequestType.Shop)
        {
            HallController.Instance.ChangeWindow(HallSunWin.Shop);
        }
        
    }

    /// <summary>
    /// 请求充值列表
    /// </summary>
    /// <param name="type"></param>
    public void reqShopList(ShopListRequestType type = ShopListRequestType.Shop)
    {
        shopListRequestType = type;
        // If the wait window times out, onTimeOut hides it and shows a notice; _recShopList hides
        // the same window when the list arrives.
        WaitWindow.instance.showWaitWindow(20, onTimeOut);
        ShopListNewRequest request = new ShopListNewRequest();
        request.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    private void onTimeOut()
    {
        WaitWindow.instance.hide();
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130328), NotifyType.confirm);
    }

    /// <summary>
    /// 请求兑换物品列表
    /// </summary>
    public void reqObjectShopListRequest()
    {
        ObjectShopListRequest request = new ObjectShopListRequest();
        request.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    private void _recObjectShopListRespone(int id, byte[] buff)
    {
        ObjectShopListRespone respone = new ObjectShopListRespone(buff);
        exchangeItemList.Clear();
        //收到数据以后。判断是否需要进行挤占。
        int len = respone.shop_list.Count;
        for(int i=0;i<len;i++)
        {
            // With isShowItem false, items with no local ItemData and items of class 5 or 6 are
            // skipped. With isShowItem true and the item switch off, unknown items and class 6 are
            // skipped, so class 5 is kept. With both on, every entry is added without a lookup.
            if (Global.isShowItem == false)
            {
                ItemData itemData = DataManager.instance.getItem(respone.shop_list[i].item_typeid);
                if (itemData == null)
                {
                    continue;
                }
                uint itemClass = DataManager.instance.getItem(respone.shop_list[i].item_typeid).itemClass;
                if (itemClass == 6 || itemClass == 5)
                {
                    continue;
                }
            }
            else if(FlagManager.instance.SwitchFlag(FlagManager.flagStatus.ITEM_SWITCH) == false)//统计开关，这每次获取都从服务器获取一次，防止中间有更改，连续2次获取不一致。
            {
                ItemData itemData = DataManager.instance.getItem(respone.shop_list[i].item_typeid);
                if (itemData == null)
                {
                    continue;
                }
                uint itemClass = DataManager.instance.getItem(respone.shop_list[i].item_typeid).itemClass;
                if( itemClass == 6)
                {
                    continue;
                }
            }

            exchangeItemList.Add(respone.shop_list[i]);
        }
    }

    /// <summary>
    /// 登录兑换物品Request
    /// </summary>
    public void reqBuyObjectItemRequest(uint itemID)
    {
        BuyObjectItemRequest request = new BuyObjectItemRequest();
        request.uin = Global.userInfo.uin;
        request.item_typeid = itemID;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// 兑换物品请求
    /// </summary>
    /// <param name="itemID"></param>
    public void reqBuyItemResquest(uint itemID)
    {
        TicketExchangeRequest request = new TicketExchangeRequest();
        request.uin = Global.userInfo.uin;
        request.item_typeid = itemID;
        // The quantity comes from ExchangeNum's current choice rather than from a parameter.
        request.num = ExchangeNum.instance.getBuyNUM();
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    private void _recBuyItemRespone(int id, byte[] buff)
    {
        TicketExchangeRespone buyItemRespone = new TicketExchangeRespone(buff);

        // The loop does not stop at a match, so the last entry with this item type gives the
        // price; with no match the price stays 0.
        int price = 0;
        int len = exchangeItemList.Count;
        for (int i = 0; i < len; i++)
        {
            if (exchangeItemList[i].item_typeid == buyItemRespone.item_typeid)
            {
                price = (int)exchangeItemList[i].price;
            }
        }

        //统计
        string category = "D007";
        // For item 42 priced 500 this builds "&withdraw=42&sum=500", sent under category D007.
        string withdraw = "&withdraw=" + buyItemRespone.item_typeid + "&sum=" + price;
        UserOperator.sendOparation(category, withdraw);

        // An item_typeid of 0 in the reply selects message 130374; any other id selects 130375.
        if (buyItemRespone.item_typeid == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130374), NotifyType.confirm);
        }
        else
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130375), NotifyType.confirm);
    }

    private void _recBuyObjectItemRespone(int id, byte[] buff)
    {
        BuyObjectItemRespone buyItemRespone = new BuyObjectItemRespone(buff);

        // Same price lookup, statistics report and result message as _recBuyItemRespone, applied
        // to the reply for reqBuyObjectItemRequest.
        int price = 0;
        int len = exchangeItemList.Count;
        for (int i = 0; i < len; i++)
        {
            if (exchangeItemList[i].item_typeid == buyItemRespone.item_typeid)
            {
                price = (int)exchangeItemList[i].price;
            }
        }

        //统计
        string category = "D007";
        string withdraw = "&withdraw=" + buyItemRespone.item_typeid + "&sum=" + price;
        UserOperator.sendOparation(category, withdraw);

        if (buyItemRespone.item_typeid == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130374), NotifyType.confirm);
        }
        else
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130375), NotifyType.confirm);
    }
}
