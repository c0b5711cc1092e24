using UnityEngine;
using FishStructs;

/// <summary>
/// Ping++ payment of the item that RechargeManager checked: the server makes the charge, the
/// Ping++ SDK takes the payment, and its result goes back to the server.
/// </summary>
public class PayManager : Singleton<PayManager>
{
    protected override void init()
    {
        MessageManager.register(111000, _recClientRechargeRespone);
        MessageManager.register(111001, _recPayResultRespone);
    }

    /// <summary>
    /// payChannel is the Ping++ channel and its extra, joined by '&amp;', e.g. "alipay&amp;zz".
    /// </summary>
    public void PingppPay(string payChannel)
    {
        string[] parts = payChannel.Split('&');
        uint ip = CGetIP.instance.clientIp;
        PingClientRechargeRequest req = new PingClientRechargeRequest();
        req.uid = Global.userInfo.uin.ToString();
        req.money = (uint)RechargeManager.Instance.payItem.price;
        req.channel = parts[0];
        req.clientip = string.Format("{0}.{1}.{2}.{3}", ip >> 24, (ip >> 16) & 0xff, (ip >> 8) & 0xff, ip & 0xff);
        req.extra = parts.Length > 1 ? parts[1] : string.Empty;
        WaitWindow.instance.showWaitWindow(20);
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    // result 0 brings the charge to hand to the SDK.
    private void _recClientRechargeRespone(int id, byte[] buff)
    {
        PingClientRechargeRespone res = new PingClientRechargeRespone(buff);
        WaitWindow.instance.hide();
        if (res.result == 0)
        {
            Pingpp.createPayment(res.data, _onPayResult);
        }
    }

    private void _onPayResult(string result)
    {
        PingPayResultRequest req = new PingPayResultRequest();
        req.data = result;
        WaitWindow.instance.showWaitWindow(20);
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    // A paid charge is credited by the recharge reply that RechargeManager handles.
    private void _recPayResultRespone(int id, byte[] buff)
    {
        PingPayResultRespone res = new PingPayResultRespone(buff);
        WaitWindow.instance.hide();
    }
}
