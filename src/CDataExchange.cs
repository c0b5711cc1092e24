using System.Collections.Generic;
using System.Linq;
using FishStructs;

/// <summary>
/// meaasge about shop
/// </summary>
class CDataExchange : DataModule
{
    /// <summary>
    /// Shop entries keyed by item type id, rebuilt by each gift-list response.
    /// </summary>
    private Dictionary<uint, GiftShopInfo> _dataList = new Dictionary<uint, GiftShopInfo>();
    /// <summary>
    /// Item info fetched from the server. Created on the first response and not emptied by clear().
    /// </summary>
    private Dictionary<uint, ItemData> _dataItemList;
    private bool haveRequestList = false;
    /// <summary>
    /// The result arrives in _recBuyObjectItemRespone.
    /// </summary>
    public void reqBuyObjectItemRequest(uint itemID)//buy diamond etc
    {
        BuyObjectItemRequest msg = new BuyObjectItemRequest();
        msg.uin = Global.userInfo.uin;
        msg.item_typeid = itemID;
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// binding event
    /// </summary>
    /// <returns></returns>
    public override bool init()
    {
        // Each register here needs a matching unregister in release, or the handler keeps firing
        // after release.
        MessageManager.register((int)FishProtocol.MESG_QUERY_GIFT_LIST_RESPONE, _recObjectShopListRespone);
        MessageManager.register((int)FishProtocol.MESG_BUY_OBJECT_ITEM_RESPONE, _recBuyObjectItemRespone);
        MessageManager.register((int)FishProtocol.MESG_BUY_I_ITEM_RESPONE, _recBuyItemRespone);
        MessageManager.register((int)FishProtocol.MSGQUERYITEMDESCRESPONE, _recItemDesc);
        MessageManager.register((int)FishProtocol.MESG_QUERY_ITEM_INFO_RESPONE, _recItemDataInfo);


        return true;
    }

    /// <summary>
    /// unbinding event
    /// </summary>
    public override void release()
    {
        MessageManager.unregister((int)FishProtocol.MESG_QUERY_GIFT_LIST_RESPONE, _recObjectShopListRespone);
        MessageManager.unregister((int)FishProtocol.MESG_BUY_OBJECT_ITEM_RESPONE, _recBuyObjectItemRespone);
        MessageManager.unregister((int)FishProtocol.MESG_BUY_I_ITEM_RESPONE, _recBuyItemRespone);
        MessageManager.unregister((int)FishProtocol.MSGQUERYITEMDESCRESPONE, _recItemDesc);
        MessageManager.unregister((int)FishProtocol.MESG_QUERY_ITEM_INFO_RESPONE, _recItemDataInfo);
    }

    /// <summary>
    /// Get Item List
    /// </summary>
    public void requestShopList()
    {
        GiftShopListRequest protocolSend = new GiftShopListRequest();

        protocolSend.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(protocolSend, SEVER_TYPE.GAME_SERVER);
        haveRequestList = true;
    }




    /// <summary>
    /// Clear collection
    /// </summary>
    public override void clear()
    {
        if (_dataList != null)
        {
            _dataList.Clear();
        }
    }

    /// <summary>
    /// Received response gift list
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"> background data</param>
    private void _recObjectShopListRespone(int id, byte[] buff)
    {
        // Emptied first so entries the server no longer sends disappear.
        this.clear();
        GiftShopListRespone res = new GiftShopListRespone(buff);

        if (res == null)
        {
            return;
        }

        for (int i = 0, iMax = (int)res.shopList.Count; i < iMax; i++)
        {
            GiftShopInfo shopInfo = res.shopList[i];
            if (shopInfo == null)
            {
                continue;
            }

            // When isShowItem is false, USE and ELEMENT classes are hidden. When it is true,
            // ELEMENT is hidden only while the ITEM_SWITCH flag is off.
            if (!Global.isShowItem)
            {
                if (shopInfo.itemClass == (uint)GiftItemClass.USE_CLASS || shopInfo.itemClass == (uint)GiftItemClass.ELEMENT_CLASS)
                {
                    continue;
                }
            }
            else
            {
                if (!Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.ITEM_SWITCH) && shopInfo.itemClass == (uint)GiftItemClass.ELEMENT_CLASS)// not open for electronic product
                {
                    continue;
                }
            }

            // For duplicate ids, the last entry wins.
            _dataList[shopInfo.itemTypeid] = shopInfo;
        }

        // Sent even when every entry was filtered out.
        EventSystem.sendEvent((int)game_events.LIST_GIFT_SHOP, null, (int)EventModule.MODULE_EXCHANGE);
    }

    /// <summary>
    /// Get Item List
    /// </summary>
    /// <param name="type"></param>
    public GiftShopInfo[] getShopList(int type)
    {
        // Type 0 returns everything. Order follows dictionary enumeration.
        GiftShopInfo[] listItem = _dataList.Values.ToArray();
        if (type == 0)
        {
            return listItem;
        }
        else
        {
            List<GiftShopInfo> result = new List<GiftShopInfo>();
            for (int i = 0, iMax = listItem.Length; i < iMax; i++)
            {
                GiftShopInfo tmpList = listItem[i];
                if (tmpList.type == type)
                {
                    result.Add(tmpList);
                }
            }

            return result.ToArray();
        }
    }

    /// <summary>
    /// obtain commodity information
    /// </summary>
    /// <param name="itemID"></param>
    /// <returns></returns>
    public GiftShopInfo getItem(uint itemID)
    {
        int nCount = _dataList.Count;

        // An empty list sends a request and returns null, so callers must retry after
        // DATA_GET_GIFT_LIST. A response with no kept entries leads to a new request on every
        // call.
        if (0 == nCount)
        {
            this.requestShopList();
            return null;
        }

        if (_dataList.ContainsKey(itemID))
        {
            return _dataList[itemID];
        }

        return null;
    }

    /// <summary>
    /// Lookup order is shop list, then DataManager, then server-fetched info. The first source can
    /// trigger a list request.
    /// </summary>
    public ItemData getItemData(uint itemID)
    {
        ItemData itemData = null;
        GiftShopInfo giftData = getItem(itemID);
        if (giftData != null)
        {
            // A shop hit builds a fresh ItemData each call, so changes to it are not stored.
            itemData = new ItemData();
            itemData.itemTypeID = giftData.itemTypeid;
            itemData.name = giftData.itemName;
            itemData.itemClass = giftData.itemClass;
            itemData.resID = giftData.pngUrl;
            return itemData;
        }
        itemData = Singleton<DataManager>.instance.getItem(itemID);
        if (itemData != null)
        {
            return itemData;
        }
        if (_dataItemList == null)
        {
            return null;
        }
        if (_dataItemList.ContainsKey(itemID))
        {
            return _dataItemList[itemID];
        }
        return null;
    }
    //get Item Data Info
    public void getItemDatInfo(uint itemID)
    {
        // The answer arrives in _recItemDataInfo, which raises GET_ITEM_DATA_EVENT.
        QueryItemInfoRequest protocolSend = new QueryItemInfoRequest();
        protocolSend.itemTypeId = itemID;
        protocolSend.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(protocolSend, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// Same lookup order as getItemData. A cached entry without a name yields the id as text, and
    /// an unknown id yields null.
    /// </summary>
    public string getItemName(uint itemID)
    {
        GiftShopInfo tmp = getItem(itemID);
        if (tmp != null)
        {
            return tmp.itemName;
        }
        ItemData data = Singleton<DataManager>.instance.getItem(itemID);
        if (data != null)
        {
            return data.name;
        }

        if (_dataItemList == null)
        {
            return null;
        }
        if (_dataItemList.ContainsKey(itemID))
        {
            ItemData data1 = _dataItemList[itemID];
            if (data1 == null || string.IsNullOrEmpty(data1.name))
            {
                return itemID.ToString();
            }
            else
            {
                return data1.name;
            }

        }
        return null;
    }

    /// <summary>
    /// 精准付赠送话费奖券兑换请求
    /// </summary>
    /// <param name="itemID"></param>
    public void reqBuyItemResquest(uint itemID)
    {
        TicketExchangeRequest protocolSend = new TicketExchangeRequest();
        protocolSend.uin = Global.userInfo.uin;
        protocolSend.item_typeid = itemID;
        // The quantity is read from ExchangeNum at send time.
        protocolSend.num = ExchangeNum.instance.getBuyNUM();
        NetManager.Instance.sendMessage(protocolSend, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// 物品信息返回
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recItemDataInfo(int id, byte[] buff)
    {
        QueryItemInfoRespone data = new QueryItemInfoRespone(buff);
        if (data == null)
        {
            return;
        }

        if (_dataItemList == null)
        {
            _dataItemList = new Dictionary<uint, ItemData>();
        }
        ItemData itemData = new ItemData();

        itemData.itemTypeID = data.itemTypeId;
        itemData.itemClass = data.itemClass;
        itemData.resID = data.pngUrl;
        itemData.name = data.itemName;
        // Replaces any earlier entry for the same id.
        _dataItemList[itemData.itemTypeID] = itemData;
        EventSystem.sendEvent(UI_EVENT_DEF.FRESH_ITEM, itemData, (int)EventModule.MODULE_EXCHANGE);
    }

    /// <summary>
    ///描述
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recItemDesc(int id, byte[] buff)
    {
        QueryItemDescRespone data = new QueryItemDescRespone(buff);
        if (data == null)
        {
            return;
        }
        EventSystem.sendEvent((int)game_events.QUERY_ITEM_DESC, data, (int)EventModule.MODULE_EXCHANGE);



    }

    /// <summary>
    /// 请求获取物品描述
    /// </summary>
    /// <param name="itemId"></param>
    public void reqGetItemDesc( uint itemId)
    {
        QueryItemDescRequest protocolSend = new QueryItemDescRequest();
        protocolSend.uin = Global.userInfo.uin;
        protocolSend.itemTypeId = itemId;
        NetManager.Instance.sendMessage(protocolSend, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// 精准付赠送话费奖券兑换结果
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recBuyItemRespone(int id, byte[] buff)
    {
        TicketExchangeRespone data = new TicketExchangeRespone(buff);
        if (data == null)
        {
            return;
        }

        // A zero item id shows one notice and any other id shows another.
        if (data.item_typeid == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130374), NotifyWindow.NOTIFY_BTN.NOTIFY_BTN_YES, null);
        }
        else
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130375), NotifyWindow.NOTIFY_BTN.NOTIFY_BTN_YES, null);
        }

        // The report is sent only when the item is in the shop list. With an empty list, getItem
        // sends a list request and the report is skipped.
        GiftShopInfo pInfo = getItem(data.item_typeid);
        if (pInfo == null)
        {
            return;
        }
        string actId = "D007";
        // Example: id 5 and price 100 give "&withdraw=5&sum=100".
        string actString = "&withdraw=" + data.item_typeid + "&sum=" + pInfo.price;
        UserOperator.sendOparation(actId, actString);

    }

    /// <summary>
    /// consequence
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recBuyObjectItemRespone(int id, byte[] buff)
    {
        BuyObjectItemRespone data = new BuyObjectItemRespone(buff);
        if (data == null)
        {
            return;
        }
        if (data.item_typeid == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130374), NotifyWindow.NOTIFY_BTN.NOTIFY_BTN_YES, null);
        }
        else
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130375), NotifyWindow.NOTIFY_BTN.NOTIFY_BTN_YES, null);
        }
        // Same reporting rule as _recBuyItemRespone.
        GiftShopInfo pInfo = getItem(data.item_typeid);
        if (pInfo == null)
        {
            return;
        }
        string actId = "D007";
        string actString = "&withdraw=" + data.item_typeid + "&sum=" + pInfo.price;
        UserOperator.sendOparation(actId, actString);
    }
}
