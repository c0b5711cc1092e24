/*
 * Collects broadcast text for display. Server win broadcasts go into a rotating list of at most 25
 * entries, and points-mall order notices go into a first-in, first-out queue. init registers
 * handlers for three server commands and one item-refresh event, and nothing arrives before it
 * runs. An order notice whose item data is not loaded yet is parked in _listCache under its item
 * id while that item is requested, and onFresh formats it when the item arrives. The UI reads with
 * getShowMsg, which cycles through the list without removing anything, and with
 * getShowExchangeMsg, which consumes each entry.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 全服广播内容管理器
/// </summary>
public class BroadcastManager:Singleton<BroadcastManager> {
    /// <summary>
    /// Read cursor for getShowMsg; it moves past each entry returned and wraps to 0 when it reaches
    /// MAX_MSG_COUNT.
    /// </summary>
    private int _index;
    private BetterList<string> _msgList = new BetterList<string>();
    /// <summary>
    /// Caps the length of _msgList and also the number of steps getShowMsg takes before it gives
    /// up.
    /// </summary>
    private static int MAX_MSG_COUNT = 25;
    private List<string> _msgExchangeList = new List<string>();
    /// <summary>
    /// Order notices waiting for their item's data, keyed by item id; _recOrderBroadcast fills it
    /// and onFresh drains it.
    /// </summary>
    private Dictionary<uint, List<FishStructs.OrderBroadcastInfo>> _listCache = new Dictionary<uint, List<FishStructs.OrderBroadcastInfo>>();
    /// <summary>
    /// Shared builder reused by addOrderItem, which clears its length before and after each use.
    /// </summary>
    private StringBuilder _sb = new StringBuilder();
    protected override void init() {
        MessageManager.register((int)CMDDEF.STOP_SERVER_NOTICE, new MessageHandle(_recStopServerNotice));
        MessageManager.register((int)CMDDEF.ORDER_BROADCAST_RESPONE, new MessageHandle(_recOrderBroadcast));
        MessageManager.register((int)CMDDEF.FISH_BROADCAST_RESPONE, new MessageHandle(_recFishBroadcast));
        // Item refreshes tagged with the exchange module's id release the order notices parked for
        // that item.
        EventSystem.register(UI_EVENT_DEF.FRESH_ITEM, onFresh, (int)(CDataExchange.RADER_ID_CLASS.EXCHANGE_INFO_RADER));   // 积分商城注册监听事件
       
    }

    private void onFresh(int id, object param)
    {
        ItemData data = param as ItemData;
        if (data == null)
            return;
        // Refreshes for items with nothing parked are ignored; otherwise every parked notice is
        // retried and the entry is removed, even if a retry fails again.
        if (!_listCache.ContainsKey(data.itemTypeID))
            return;
        List<FishStructs.OrderBroadcastInfo> list = _listCache[data.itemTypeID];
        foreach (FishStructs.OrderBroadcastInfo info in list)
        {
            addOrderItem(info);
        }
        _listCache.Remove(data.itemTypeID);
    }

    /// <summary>
    /// 获取一个要显示的文字
    /// </summary>
    /// <returns></returns>
    public string getShowMsg() {
        // Walks from _index and returns the first non-empty entry, leaving _index just past it, so
        // successive calls rotate through the messages. Example: with _index at 1, the call
        // returns entry 1 and sets _index to 2. After more than MAX_MSG_COUNT steps without a hit
        // it returns empty, and any exception resets _index to 0 and returns empty.
        try
        {
            int index = 0;
            if (_msgList.size == 0)
            {
                return string.Empty;
            }
            while (true)
            {
                // A read is tried only while the cursor is below the cap; reaching the cap wraps
                // the cursor to 0 and still counts as one step.
                if (_index < MAX_MSG_COUNT && _msgList.size >= _index)
                {
                    string msg = _msgList[_index++];

                    if (!string.IsNullOrEmpty(msg))
                    {
                        return msg;
                    }
                }
                else
                {
                    _index = 0;
                }
                index++;
                if (index > MAX_MSG_COUNT)
                {
                    return string.Empty;
                }
            }
        }
        catch (Exception ) {
            _index = 0;
            return string.Empty;
        }
    }

    /// <summary>
    /// 获取一条积分商城播报广播消息
    /// </summary>
    /// <returns></returns>
    public string getShowExchangeMsg() {
        string msg = string.Empty;
        // Removes and returns the oldest queued exchange message, so each one is shown once;
        // returns empty when the queue is empty.
        if (_msgExchangeList.Count == 0)
        {
            return string.Empty;
        }
        else {
            msg = _msgExchangeList[0];
            _msgExchangeList.RemoveAt(0);
            return msg;
        }
    }

    /// <summary>
    /// When the list is full, the entry at 0 is dropped before the insert, which shifts the target
    /// position down by one.
    /// </summary>
    public void addMsg(int index, string msg) {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }
        if (_msgList.size >= MAX_MSG_COUNT)
        {
            _msgList.RemoveAt(0);
        }
        _msgList.Insert(index, msg);
    }

    /// <summary>
    /// Appends, dropping the oldest entry first when 25 are already held, so the list never grows
    /// past the cap; empty text is ignored.
    /// </summary>
    public void addMsg(string msg) {
        if (string.IsNullOrEmpty(msg)) {
            return;
        }
        if (_msgList.size >= MAX_MSG_COUNT) {
            _msgList.RemoveAt(0);
        }
        _msgList.Add(msg);
    }

    /// <summary>
    /// The exchange queue has no cap; empty text is ignored.
    /// </summary>
    public void addExchangeMsg(string msg) {
        if (string.IsNullOrEmpty(msg))
        {
            return;
        }
        _msgExchangeList.Add(msg);
    }

    /// <summary>
    /// 处理停服尚广播信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recStopServerNotice(int id, byte[] buff) {
        FishStructs.StopServerNotice interface_ = new FishStructs.StopServerNotice(buff);
        NotifyWindow.instance.showMessage(interface_.note, NotifyType.confirm);
    }

    /// <summary>
    /// 处理积分商城播报信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recOrderBroadcast(int id, byte[] buff) {
        // Order notices are also dropped when the exchange button flag is off.
        if (!Global.isShowItem)
        {
            return;    // 积分商城活动未开启时不接收积分商城播报信息
        }
        if (!FlagManager.instance.SwitchFlag(FlagManager.flagStatus.EXCHANGE_BUTTON))
        {
            return;
        }
        FishStructs.OrderBroadcastRespone data = new FishStructs.OrderBroadcastRespone(buff);
        for (int i = 0; i < data.vecOrderBroadcast.Count; i++)
        {
            // A notice that cannot be formatted yet is parked under its item id, and a load of
            // that item is requested; onFresh formats it later.
            if (!addOrderItem(data.vecOrderBroadcast[i]))
            {
                uint itemId = data.vecOrderBroadcast[i].itemId;
                // A missing or null list is replaced, so several notices for the same item collect
                // in one list.
                if (!_listCache.ContainsKey(itemId) || _listCache[itemId] == null)
                {
                    _listCache[itemId] = new List<FishStructs.OrderBroadcastInfo>();
                }
                _listCache[itemId].Add(data.vecOrderBroadcast[i]);
                DataCenter.getModule<CDataExchange>().getItemDatInfo(data.vecOrderBroadcast[i].itemId);
            }
        }
    }

    /// <summary>
    /// Formats one order notice and queues it. Returns false when the notice is null or its item
    /// data is unavailable, which tells callers to keep the notice for later.
    /// </summary>
    private bool addOrderItem(FishStructs.OrderBroadcastInfo item)
    {
        if (item == null)
        {
            return false;
        }
        ItemData itemData = DataCenter.getModule<CDataExchange>().getItemData(item.itemId);
        if (itemData == null)
        {
            return false;
        }
        string time = item.time;
        _sb.Length = 0;
        _sb.Append(item.nick);
        _sb.Append(LanguageMgr.getValue(123095));
        // item.time is cut into pieces of 4, 2, 2, 2 and 2 characters for the five format
        // arguments; a string shorter than 12 characters makes Substring throw.
        _sb.AppendFormat(LanguageMgr.getValue(121102), time.Substring(0, 4),
                      time.Substring(4, 2), time.Substring(6, 2),
                      time.Substring(8, 2), time.Substring(10, 2));
        _sb.Append(LanguageMgr.getValue(123100));

        // A '|' separates the notice text from the item name in the queued string.
        _sb.Append("|");
        _sb.Append(itemData.name);
        addExchangeMsg(_sb.ToString());
        _sb.Length = 0;
        return true;
    }

    /// <summary>
    /// 处理玩家中奖广播信息 并且压入队列
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private string text = string.Empty;
    /// <summary>
    /// Builds one win message and appends it to the rotating list. Fish id 200001 uses its own
    /// template that reports the coin amount; every other id names the fish through DataManager.
    /// </summary>
    private void _recFishBroadcast(int id, byte[] buff) {

        FishStructs.FishBroadcastRespone data = new FishStructs.FishBroadcastRespone(buff);
		if (data.FishId == 200001)//提示话费券
		{
            text = LanguageMgr.getValue(123097)+data.nick + LanguageMgr.getValue(123095) + DataManager.instance.getRoom((int)data.roomId).roomName +LanguageMgr.getValue(123098)+ data.coin + LanguageMgr.getValue(123099);
		}
		else
		{
        	text = data.nick + LanguageMgr.getValue(123095) + DataManager.instance.getRoom((int)data.roomId).roomName+ LanguageMgr.getValue(123096) + DataManager.instance.getFish((int)data.FishId).name;
		}
        addMsg(text); 
    }

    /// <summary>
    /// 发送积分商城后播消息
    /// </summary>
    public void resSystemBroadCastExCHANGE() {
        // Asks the game server for order broadcasts for the current user; replies come back
        // through _recOrderBroadcast.
        FishStructs.OrderBroadcastRequest data = new FishStructs.OrderBroadcastRequest();
        data.uin = Global.userInfo.uin;        
        NetManager.Instance.sendMessage(data,SEVER_TYPE.GAME_SERVER);
    }
}
