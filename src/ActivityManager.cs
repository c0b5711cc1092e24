/*
 * Each request method sends a message stamped with the player's uin to the game server, and init
 * pairs every reply id with a handler that parses the bytes and pushes the result to a panel. The
 * task list reply also raises OnShowMsgPromt, telling listeners whether any reward waits to be
 * claimed. A claim reply plays the coin flight from selectedTaskCell and then asks for the list
 * again. The piece count and the exchange reply both feed the same compound view, and the CD-key
 * reply turns its rewards into CdKeyRewardData for the exchange window.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;

/// <summary>
/// Requests of the activities screen: the bounty tasks, the recharge-card pieces and their
/// exchange, and the CD-key gift.
/// </summary>
public class ActivityManager : Singleton<ActivityManager>
{
    public delegate void OnShowMsgPromtEvent(MsgPromtType type, bool bShow);
    public event OnShowMsgPromtEvent OnShowMsgPromt;

    // The cell whose reward was claimed last; the completion reply flies the coins from it.
    public GameObject selectedTaskCell;

    protected override void init()
    {
        // Reply ids by handler: 110087 task list, 110086 task claim, 110035 piece count and 110034
        // exchange, plus the gift reply by its PROTO_CMD value.
        MessageManager.register(110087, _recEventTaskInfoRespone);
        MessageManager.register(110086, _recCompleteEventTaskRespone);
        MessageManager.register(110035, _recBillPieceCountRespone);
        MessageManager.register(110034, _recBillCompoundRespone);
        MessageManager.register((int)PROTO_CMD.USE_GIFT_RES, _recUseGiftRespone);
    }

    #region 活动任务

    public void QueryEventTaskReq()
    {
        QueryEventTaskInfoRequest req = new QueryEventTaskInfoRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recEventTaskInfoRespone(int id, byte[] buff)
    {
        EventTaskInfoRespone res = new EventTaskInfoRespone(buff);
        ActivityPanel.instance.updateEventTaskUI(res.task_list);
        // The loop stops at the first task in SUCCESS. For statuses [in progress, SUCCESS] the
        // flag is true, while an empty list or no finished task leaves it false and hides the
        // prompt.
        bool rewardCanAccept = false;
        for (int i = 0; i < res.task_list.Count; i++)
        {
            if (res.task_list[i].status == (uint)TaskStatus.SUCCESS)
            {
                rewardCanAccept = true;
                break;
            }
        }
        // With no subscriber the event is null, so the prompt is skipped instead of throwing.
        if (OnShowMsgPromt != null)
        {
            OnShowMsgPromt(MsgPromtType.Activity, rewardCanAccept);
        }
    }

    public void CompleteEventTaskReq(uint taskId)
    {
        CompleteEventTaskRequest req = new CompleteEventTaskRequest();
        req.uin = Global.userInfo.uin;
        req.task_id = taskId;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recCompleteEventTaskRespone(int id, byte[] buff)
    {
        CompleteEventTaskRespone res = new CompleteEventTaskRespone(buff);
        // The cell is cleared after use so a later reply cannot replay the effect from it; with no
        // cell the list is still fetched again.
        if (selectedTaskCell != null)
        {
            GoldEffect.instance.playGoldEffect(selectedTaskCell.transform, HallWindow.Instance.goldTransform);
            selectedTaskCell = null;
        }
        // The claimed task changes state on the server, so the list is fetched again.
        QueryEventTaskReq();
    }

    #endregion

    #region 话费碎片

    public void BillPieceCountReq()
    {
        BillPieceCountRequest req = new BillPieceCountRequest();
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recBillPieceCountRespone(int id, byte[] buff)
    {
        BillPieceCountRespone res = new BillPieceCountRespone(buff);
        // The server count is unsigned and is cast to int for the panel.
        ActivityPanel.instance.updateCompoundUI((int)res.number);
    }

    public void BillCompoundReq(uint itemId)
    {
        BillCompoundRequest req = new BillCompoundRequest();
        req.uin = Global.userInfo.uin;
        req.itemid = itemId;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    // number is the count of pieces left after the exchange.
    private void _recBillCompoundRespone(int id, byte[] buff)
    {
        BillCompoundRespone res = new BillCompoundRespone(buff);
        ActivityPanel.instance.updateCompoundUI((int)res.number);
    }

    #endregion

    #region CD-key

    /// <summary>
    /// The key goes out exactly as the caller passed it, with no trimming or checks here.
    /// </summary>
    public void reqGiftRequest(string key)
    {
        protoUseGiftRequest req = new protoUseGiftRequest();
        req.uin = Global.userInfo.uin;
        req.key = key;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void _recUseGiftRespone(int id, byte[] buff)
    {
        protoUseGiftRespone res = new protoUseGiftRespone(buff);
        // An empty reward list still reaches ResultNotice together with the result code, so the
        // window learns the outcome either way.
        List<CdKeyRewardData> rewardList = new List<CdKeyRewardData>();
        foreach (RewardInfo info in res.rewardList)
        {
            CdKeyRewardData data = new CdKeyRewardData();
            data.type = (int)info.itemType;
            // The quantity is turned into text here because the window only shows it.
            data.numDes = info.quantity.ToString();
            rewardList.Add(data);
        }
        ExchangeCdKey.Instance.ResultNotice(res.result, rewardList);
    }

    #endregion
}
