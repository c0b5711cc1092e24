/*
 * Keeps the client's copy of operate-activity data. It sends activity requests to the game server,
 * and its handlers (registered in init, removed in release) rebuild the title table, the
 * per-activity data table and the claimable-flag table from the replies. The activity list reply
 * and the activity data reply may arrive in either order. Each sets its own ready flag, and
 * whichever lands second marks each listed activity as claimable or not. Every handler then raises
 * a frame event so views can redraw, and rule texts are cached after their first reply.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using FishStructs;

public class DataActivity : DataModule
{
    /// <summary>
    /// These are join flags for the two replies. Both are reset once setRecievableActivity has run,
    /// so the next pair must again both arrive before the list is re-marked.
    /// </summary>
    private bool isActivityListReady;
    private bool isActivityDataReady;

    ///////////////////////////////////////////////////////////
    //活动公告数据
    private List<ActivityInfo> activityInfoList { get; set; }
    /// <summary>
    /// Returns the live list, so callers see it change when the next list reply clears and refills
    /// it.
    /// </summary>
    public List<ActivityInfo> getActivityInfoList() { return this.activityInfoList; }

    //活动配置数据
    public Dictionary<int, OperateActivityTitle> titleDic { get; set; }
    /// <summary>
    /// Holds every data entry of an activity, keyed by activity id, in the order the reply listed
    /// them.
    /// </summary>
    public Dictionary<int, List<OperateActivityData>> dataDic { get; set; }
    //活动可领取标识，key＝activityId to string, value = true
    public Dictionary<string, bool> recievableDic { get; set; }
    //新活跃标识
    public bool hasNewActivity;
    
    /// <summary>
    /// The tables are created before the handlers are registered, because a handler that called
    /// Clear on a null table would throw. Release must unregister the same five id and handler
    /// pairs.
    /// </summary>
    public override bool init()
    {
        activityInfoList = new List<ActivityInfo>();

        titleDic = new Dictionary<int, OperateActivityTitle>();
        dataDic = new Dictionary<int, List<OperateActivityData>>();
        recievableDic = new Dictionary<string, bool>();

        MessageManager.register((int)STID.QueryOperateActivityRespone, _recQueryActivityInfoResponse);
        MessageManager.register((int)STID.GetOperateActivityRespone, _recGetActivityAwardResponse);
        MessageManager.register((int)STID.RuleOperateActivityRespone, _recGetActivityRuleResponse);
        MessageManager.register((int)STID.ActivityListRespone, _recActivityListResponse);
        MessageManager.register((int)STID.DataOperateActivityRespone, _recRecievableActivityResponse);
        return true;
    }

    public override void release()
    {
        MessageManager.unregister((int)STID.QueryOperateActivityRespone, _recQueryActivityInfoResponse);
        MessageManager.unregister((int)STID.GetOperateActivityRespone, _recGetActivityAwardResponse);
        MessageManager.unregister((int)STID.RuleOperateActivityRespone, _recGetActivityRuleResponse);
        MessageManager.unregister((int)STID.ActivityListRespone, _recActivityListResponse);
        MessageManager.unregister((int)STID.DataOperateActivityRespone, _recRecievableActivityResponse);
    }

    public override void clear()
    {
    }

    //请求公告数据
    public void reqQueryActivityInfoRequest()
    {
        QueryOperateActivityRequest msg = new QueryOperateActivityRequest();
        msg.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
    }

    private void _recQueryActivityInfoResponse(int id, byte[] buff)
    {
        QueryOperateActivityRespone recMsg = new QueryOperateActivityRespone(buff);
        // Titles are rebuilt from scratch. When two titles share an acti_id, the first one is kept
        // and later ones are ignored.
        titleDic.Clear();
        foreach (OperateActivityTitle title in recMsg.title_list)
        {
            int index = (int)title.acti_id;
            if (!titleDic.ContainsKey(index))
            {
                titleDic[index] = title;
            }
        }

        dataDic.Clear();
        recievableDic.Clear();
        // Example: entries (acti 5, status 1) and (acti 5, status 3) give dataDic[5] with both
        // entries and recievableDic["5"] = true. Any single status-1 entry makes the whole
        // activity claimable.
        foreach (OperateActivityData data in recMsg.data_list)
        {
            int index = (int)data.acti_id;
            if (data.status == 1 && !recievableDic.ContainsKey(index.ToString()))
            {
                recievableDic[index.ToString()] = true;
            }
            if (!dataDic.ContainsKey(index))
            {
                List<OperateActivityData> dataList = new List<OperateActivityData>();
                dataList.Add(data);
                dataDic[index] = dataList;
            }
            else
            {
                List<OperateActivityData> dataList = dataDic[index];
                dataList.Add(data);
                dataDic[index] = dataList;
            }
        }
        // If the list reply already arrived, both flags are reset and the list is marked now.
        // Otherwise the list handler does it when its reply lands.
        isActivityDataReady = true;
        if (isActivityListReady == true)
        {
            isActivityListReady = false;
            isActivityDataReady = false;
            setRecievableActivity();
        }
        EventSystem.sendEvent((int)EVENTID.ACTIVITYSHOW, null, (int)EVENT_TYPE.FRAME_EVENT);
    }

    //请求进行领取
    public void reqGetActivityAwardRequest(uint activityId, uint dataId)
    {
        GetOperateActivityRequest msg = new GetOperateActivityRequest();
        msg.uin = Global.userInfo.uin;
        msg.acti_id = activityId;
        msg.data_id = dataId;
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
    }

    private void _recGetActivityAwardResponse(int id, byte[] buff)
    {
        GetOperateActivityRespone recMsg = new GetOperateActivityRespone(buff);
        int activityId = (int)recMsg.acti_id;
        int dataId = (int)recMsg.data_id;
        // The claimed activity's key is dropped and the claimed entry is set to status 3.
        // resetRecievableDic then re-adds the key only if another entry of the same activity still
        // has status 1. getActivityData throws if the reply's activity id is not in dataDic.
        recievableDic.Remove(activityId.ToString());
        OperateActivityData data = getActivityData(activityId, dataId);
        data.status = 3;
        resetRecievableDic(activityId);
        EventSystem.sendEvent((int)EVENTID.RECIEVABLEREWARD, recMsg, (int)EVENT_TYPE.FRAME_EVENT);
    }

    //请求获取活动规则
    public void reqGetActivityRuleRequest(int activityId)
    {
        // Cached rule text goes straight to listeners without a request. On a miss, the reply
        // handler fills the cache and raises the same event.
        if (_dictActivityRules.ContainsKey((uint)activityId))
        {
            EventSystem.sendEvent((int)EVENTID.ACTIVITYRULE, _dictActivityRules[(uint)activityId], (int)EVENT_TYPE.FRAME_EVENT);
            return;
        }
        RuleOperateActivityRequest msg = new RuleOperateActivityRequest();
        msg.uin = Global.userInfo.uin;
        msg.acti_id = (uint)activityId;
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
    }

    private Dictionary<uint, string> _dictActivityRules = new Dictionary<uint, string>();

    private void _recGetActivityRuleResponse(int id, byte[] buff)
    {
        RuleOperateActivityRespone recMsg = new RuleOperateActivityRespone(buff);
        // Overwrites any earlier text stored for that id.
        _dictActivityRules[recMsg.acti_id] = recMsg.text;
        EventSystem.sendEvent((int)EVENTID.ACTIVITYRULE, recMsg.text, (int)EVENT_TYPE.FRAME_EVENT);
    }

    //发送活动子标题请求
    public void reqActivityListRequest()
    {
        ActivityListRequest msg = new ActivityListRequest();
        msg.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(msg, SEVER_TYPE.GAME_SERVER);
    }

    private void _recActivityListResponse(int id, byte[] buff)
    {
        ActivityListRespone recMsg = new ActivityListRespone(buff);
        // Only the four activity types that have a switch here can be filtered out. A type absent
        // from switchDic always passes.
        Dictionary<int, bool> switchDic = new Dictionary<int, bool>();
        bool ticketToggle = FlagManager.instance.SwitchFlag(FlagManager.flagStatus.ACTIVITY_TICKET_TOGGLE);
        switchDic[(int)ACTIVITY_TYPE.ACTIVITY_TYPE_TICKET] = ticketToggle;
        bool shareToggle = FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SHARE_TOGGLE);
        switchDic[(int)ACTIVITY_TYPE.ACTIVITY_TYPE_SHARE] = shareToggle;
        bool springToggle = FlagManager.instance.SwitchFlag(FlagManager.flagStatus.SPRING_FESTIVAL);
        switchDic[(int)ACTIVITY_TYPE.ACTIVITY_TYPE_SPRING] = springToggle;
        bool cdkeyToggle = FlagManager.instance.SwitchFlag(FlagManager.flagStatus.CDKey_TOGGLE);
        switchDic[(int)ACTIVITY_TYPE.ACTIVITY_TYPE_CDK] = cdkeyToggle;
        
        activityInfoList.Clear();

        foreach (ActivityList item in recMsg.acti_list)
        {
            int type = (int)item.type;
            if (switchDic.ContainsKey(type))
            {
                bool flag = switchDic[type];
                if (flag == false)
                    continue;
            }

            //新活动显示标记
            int isNew = PlayerPrefs.GetInt(item.type_id.ToString(), 0);
            if (isNew == 0)
            {
                PlayerPrefs.SetInt(item.type_id.ToString(), 1);
                hasNewActivity = true;
            }

            ActivityInfo info = new ActivityInfo();
            info.activityId = (int)item.type_id;
            info.type = type;
            info.title = item.title;
            info.priority = (int)item.priority;

            activityInfoList.Add(info);
        }
        // Sorts by priority, highest first: priorities 3, 9, 1 end up as 9, 3, 1. List.Sort is not
        // stable, so equal priorities may come out in any order.
        activityInfoList.Sort(delegate(ActivityInfo x, ActivityInfo y)
        {
            return -(x.priority.CompareTo(y.priority));
        });
        isActivityListReady = true;
        if (isActivityDataReady == true)
        {
            isActivityListReady = false;
            isActivityDataReady = false;
            setRecievableActivity();
        }
        EventSystem.sendEvent((int)EVENTID.ACTIVITYLIST, null, (int)EVENT_TYPE.FRAME_EVENT);
    }

    private void _recRecievableActivityResponse(int id, byte[] buff)
    {
        DataOperateActivityRespone recMsg = new DataOperateActivityRespone(buff);
        // The reply is passed on whole as the event payload and is not stored.
        EventSystem.sendEvent((int)EVENTID.RECOMMENDATION, recMsg, (int)EVENT_TYPE.FRAME_EVENT);
    }

    public Dictionary<string, string> getReward(int rewardId)
    {
        // Builds a map from label text to amount. If the lookup returns null, the result is an
        // empty dictionary.
        RewardData data = Singleton<DataManager>.instance.getReward(rewardId);
        Dictionary<string, string> result = new Dictionary<string, string>();
        if (data != null)
        {
            if (data.ticket > 0)
            {
                result[LanguageMgr.getValue(150026)] = data.ticket.ToString();
            }
            if (data.gold > 0)
            {
                result[LanguageMgr.getValue(150025)] = amountFormatter(data.gold);
            }
            if (data.diamond > 0)
            {
                result[LanguageMgr.getValue(150109)] = data.diamond.ToString();
            }
            // Each item must be a "key:value" string. "gem:3" adds gem mapped to 3, while strings
            // with no colon or with more than one are skipped. A later item with the same key
            // overwrites an earlier entry, including the currency labels added above.
            foreach (string item in data.items)
            {
                string[] pair = item.Split(':');
                if (pair.Length == 2)
                {
                    string key = item.Split(':')[0];
                    string value = item.Split(':')[1];
                    result[key] = value;
                }
            }
        }
        return result;
    }

    //根据id获取鱼数据
    public FishData getFish(int fishId)
    {
        FishData data = Singleton<DataManager>.instance.getFish(fishId);
        return data;
    }

    private void setRecievableActivity()
    {
        // Sets receivable on every listed activity from recievableDic, so an activity whose key
        // was removed is switched back to false.
        foreach (ActivityInfo item in activityInfoList)
        {
            string key = item.activityId.ToString();
            if (recievableDic.ContainsKey(key))
            {
                item.receivable = true;
            }
            else
            {
                item.receivable = false;
            }
        }
    }

    //时间戳转时间
    public string UnixTimestampToDateTime(long timestamp)
    {
        DateTime dateTimeStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Adds the seconds to the Unix epoch in UTC, converts the result to the device's local
        // zone, and formats it with a 24-hour clock.
        dateTimeStart = dateTimeStart.AddSeconds(timestamp).ToLocalTime();
        return dateTimeStart.ToString("yyyy-MM-dd HH:mm:ss");
    }

    //根据actId与dataId查询对应OperateActivityData
    public OperateActivityData getActivityData(int actId, int dataId)
    {
        OperateActivityData resultData = new OperateActivityData();
        // The indexer throws KeyNotFoundException when actId has no data. If several entries share
        // dataId, the last one wins. If none matches, a new OperateActivityData that is not held
        // in dataDic is returned.
        List<OperateActivityData> tempList = dataDic[actId];
        foreach (OperateActivityData temp in tempList)
        {
            if (temp.data_id == dataId)
            {
                resultData = temp;
            }
        }
        return resultData;
    }

    private void resetRecievableDic(int actId)
    {
        // Recomputes one activity's flag from its entries, using the same status-1 rule as the
        // query reply.
        recievableDic.Remove(actId.ToString());

        List<OperateActivityData> tempList = dataDic[actId];
        foreach (OperateActivityData temp in tempList)
        {
            if (temp.status == 1 && !recievableDic.ContainsKey(actId.ToString()))
            {
                recievableDic[actId.ToString()] = true;
            }
        }
    }

    //处理钱数格式
    private string amountFormatter(int temp)
    {
        string result;
        // Amounts of 10000 or more are divided by 10000 and shown with a unit text appended, so
        // 25000 gives 2.5 plus that text. Below 10000 the remainder equals the amount, so 9999
        // prints as 9999.
        int intNum = temp / 10000;
        int point = temp % 10000;
        if (intNum > 0)
        {
            result = (((float)temp / 10000f).ToString()) + LanguageMgr.getValue(150042);
        }
        else
        {
            result = point.ToString();
        }
        return result;
    }
}
