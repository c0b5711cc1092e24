/*
 * Keeps the client's list of discount gift packages and turns server packets into local events.
 * init registers three packet handlers and release must remove the same three. The info response
 * refills dataList, filters it by channel, sorts it and raises vipPackageInfoResponse, while
 * payment and buy-confirm packets are only decoded and re-raised as events. getVipProgressInfo
 * builds the progress-bar text, ratio and hint from Global.userInfo and the VIP table, and
 * resetData patches the remaining count of one gift in place.
 */
using System;
using System.Collections.Generic;
using FishStructs;

/// <summary>
/// Result holder filled by getVipProgressInfo: text is the "recharged/needed" label, value the
/// progress ratio and content the hint line.
/// </summary>
public class VipInfo
{
    public string text;

    public float value;

    public string content;
}

public class DataVipPackage : DataModule
{
    /// <summary>
    /// 数据列表
    /// </summary>
    public List<DiscountGift> dataList;

    public override bool init()
    {
        dataList = new List<DiscountGift>();
        MessageManager.register((int)MessageManager.TYPE_SELF_RES_PACKET.CMD_QUERY_DISCOUNT_GIFT_RESPONSE, _recVipPackageInfoResponse);
        MessageManager.register((int)MessageManager.TYPE_SELF_RES_PACKET.CMD_RECHARGE_RESULT_RESPONSE, _recVipPackagePaymentResultResponse);
        MessageManager.register((int)MessageManager.TYPE_SELF_RES_PACKET.CMD_BUY_RET_DISCOUNT_GIFT_RESPONSE, _recBuyRetDiscountGiftResponse);

        return true;
    }
    public override void release()
    {
        MessageManager.unregister((int)MessageManager.TYPE_SELF_RES_PACKET.CMD_QUERY_DISCOUNT_GIFT_RESPONSE, _recVipPackageInfoResponse);
        MessageManager.unregister((int)MessageManager.TYPE_SELF_RES_PACKET.CMD_RECHARGE_RESULT_RESPONSE, _recVipPackagePaymentResultResponse);
        MessageManager.unregister((int)MessageManager.TYPE_SELF_RES_PACKET.CMD_BUY_RET_DISCOUNT_GIFT_RESPONSE, _recBuyRetDiscountGiftResponse);
    }

    /// <summary>
    /// vip礼包数据请求
    /// </summary>
    public void reqVipPackageInfoRequest()
    {
        WaitWindow.instance.showWaitWindow(30, null);
        QueryDiscountGiftRequest dataReq = new QueryDiscountGiftRequest();
        dataReq.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(dataReq, SEVER_TYPE.GAME_SERVER);
    }

    /// <summary>
    /// vip礼包数据响应
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recVipPackageInfoResponse(int id, byte[] buff)
    {
        dataList.Clear();
        QueryDiscountGiftRespone dataRes = new QueryDiscountGiftRespone(buff);
        
        // Every channel except the one checked here takes the server list as it is. That channel
        // keeps only gifts priced under 100, and since prices are shown after scaling by 0.01, a
        // gift of exactly 100 (1.00) is also dropped.
        if (Global.channel != "migu")
        {
            dataList = dataRes.gift_list;
        }
        else
        {
            //如果渠道是咪咕，对应产品说要去掉大于1块钱的特惠礼包
            for (int i = 0; i < dataRes.gift_list.Count; i++)
            {
                if (dataRes.gift_list[i].price < 100)
                {
                    dataList.Add(dataRes.gift_list[i]);
                }
            }
        }

        // Orders by pos, then by price. When each CompareTo yields -1, 0 or 1, the doubled pos
        // term outweighs price: pos 1 vs 2 with price 500 vs 100 gives -2 + 1 = -1, so the pos-1
        // gift still comes first.
        dataList.Sort((x,y)=> x.pos.CompareTo(y.pos) * 2 + x.price.CompareTo(y.price));

        // The event carries the raw response, so listeners that need the filtered, sorted gifts
        // must read dataList.
        EventSystem.sendEvent((int)EventType.LocalEvent.vipPackageInfoResponse, dataRes); 
    }

    /// <summary>
    /// vip礼包支付结果
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recVipPackagePaymentResultResponse(int id, byte[] buff)
    {
        RechargeResponeEx dataRes = new RechargeResponeEx(buff);
        EventSystem.sendEvent((int)EventType.LocalEvent.vipPackagePaymentResultResponse, dataRes);   
    }

    /// <summary>
    /// 购买礼包确认
    /// </summary>
    /// <param name="id"></param>
    /// <param name="buff"></param>
    private void _recBuyRetDiscountGiftResponse(int id, byte[] buff)
    {
        BuyRetDiscountGiftRespone selfData = new BuyRetDiscountGiftRespone(buff);
        
        EventSystem.sendEvent((int)EventType.LocalEvent.BuyRetDiscountGiftResponse, selfData);   
    }

    /// <summary>
    /// 获取vip进度信息
    /// </summary>
    /// <returns></returns>
    public VipInfo getVipProgressInfo()
    {
        string rechargeProgressText = string.Empty;
        float rechargeProgress = 0;
        string rechargeHintText = string.Empty;
        VipInfo vipInfo = new VipInfo();

        VipData nextVip = new VipData();
        VipData currentVip = new VipData();

        float nextVipNeedRecharge = 0;
        // total_recharge and vipExp are both in hundredths. The text scales both by 0.01 so it
        // reads in whole units.
        float rechargedAmount = (float)Global.userInfo.total_recharge;

        // Three cases pick the target level. At or above the table's maximum, the bar measures
        // against the maximum level's own vipExp and shows a fixed hint. At level 0 or below it
        // aims at level 1, and otherwise at the next level. Example: total_recharge 5000 and a
        // target vipExp of 10000 give the text "50/100", value 0.5 and 50 still to recharge.
        if (Global.userInfo.vip >= DataManager.instance.MaxVipLevel())
        {
            currentVip = DataManager.instance.getVip((int)Global.userInfo.vip - 1);
            nextVip = DataManager.instance.getVip((int)Global.userInfo.vip);
            nextVipNeedRecharge = nextVip.vipExp;
            
            rechargeProgressText = (rechargedAmount * 0.01).ToString() + "/" + (nextVip.vipExp * 0.01).ToString();
            // The ratio is not clamped, so at the top level it can go above 1 once the recharge
            // passes the last threshold.
            rechargeProgress = rechargedAmount / nextVipNeedRecharge;

            rechargeHintText = LanguageMgr.getValue(150072);
        }
        else if (Global.userInfo.vip <= 0)
        {
            nextVip = DataManager.instance.getVip(1);
            nextVipNeedRecharge = nextVip.vipExp;
            
            rechargeProgressText = (rechargedAmount * 0.01).ToString() + "/" + (nextVipNeedRecharge * 0.01).ToString();
            rechargeProgress = rechargedAmount / nextVipNeedRecharge;

            rechargeHintText = string.Format(LanguageMgr.getValue(140882), (nextVipNeedRecharge - rechargedAmount) * 0.01, 1);
        }
        else
        {
            currentVip = DataManager.instance.getVip((int)Global.userInfo.vip);
            nextVip = DataManager.instance.getVip((int)Global.userInfo.vip + 1);
            nextVipNeedRecharge = nextVip.vipExp;
            
            rechargeProgressText = (rechargedAmount * 0.01).ToString() + "/" + (nextVip.vipExp * 0.01).ToString();
            rechargeProgress = rechargedAmount / nextVipNeedRecharge;

            rechargeHintText = string.Format(LanguageMgr.getValue(140882), (nextVip.vipExp - rechargedAmount) * 0.01, Global.userInfo.vip + 1);
        }

        vipInfo.text = rechargeProgressText;
        vipInfo.value = rechargeProgress;
        vipInfo.content = rechargeHintText;

        return vipInfo;
    }

    /// <summary>
    /// Copies the new remaining count from a buy-confirm response onto the first gift with the same
    /// recharge_id. If no gift matches, the list is left as it is.
    /// </summary>
    public void resetData(BuyRetDiscountGiftRespone result)
    {
        foreach (DiscountGift data in dataList)
        {
            if (result.recharge_id == data.recharge_id)
            {
                data.num = result.num;
                break;
            }
        }
    }
}
