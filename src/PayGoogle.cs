/*
 * Google Play variant of PayBase: init maps the price and VIP flag to a store item ID, the hooks
 * add fixed request fields, callPay starts the purchase and onSucc reports analytics.
 */
using UnityEngine;

public class PayGoogle : PayBase {
	public PayGoogle()
	{
		server_channel = SERVER_CHANNEL.GOOGLETYPE;
		_strNormalUrl = "/thirdpay.aspx";
	}

	public override void init(RechargeItem item)
	{
		base.init(item);
		itemID = SdkGoogle.getItemId(price,item.isVip);
	}

	protected override bool addNormalParam(HttpGetMode http)
	{
		http.addParam("rechargeid", 0);
		http.addParam("payfrom", (int)server_channel);
		http.addParam("orderlen", 0);
		return true;
	}
    protected override bool addVipParam(HttpGetMode http)
    {
		if (!base.addVipParam(http))
		{
			return false;
		}
		http.addParam("orderlen", 0);
        return true;
    }

	protected override bool callPay()
	{
		DebugProcess.addLog("Call Pay " + itemID);
		// Base checks run first; a false result stops before the store is called.
		if (!base.callPay())
		{
			return false;
		}
		try
		{
			GooglePlayBilling.purchase(GameManager.instance.gameObject.name, itemID, orderId);
		}
		catch (System.Exception ex)
		{
			DebugProcess.addError("call google falied  :" + ex.Message);
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130344), 1);
			return false;
		}
		return true;
	}
	//支付成功
	public override void onSucc ()
	{
		base.onSucc ();
		// Analytics errors are swallowed after base.onSucc has already run.
		try{
			// price divided by 100, e.g. 499 becomes 4.99.
			Singleton<FbMgr>.instance.payLog(price / 100f, orderId);
			SingletonMonoBehavior<AppsFlyerMgr>.instance.pay((price / 100f).ToString(), itemID, payData.isVip);
		}catch(System.Exception){
		}
	}
}
