/*
 * Google Play controller: on start it loads the tDictGoogleShop JSON into a static list holding
 * items for the current product with status 1, and builds a comma-joined string of their ids.
 * PayResult forwards a result message to the recharge server's googleplayresult page with uin and
 * amount. getItemId maps a price and VIP flag to a store item id; Complain shows an
 * unavailable-payment message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Debugger;

public class googleShopItem {
	public int price;//列表价格
	public string itemId;//唯一识别码
	public int product;//
	public int status;//0审核中，1可发布
	public int type;//0为点券，1为会员
}

public class SdkGoogle : SDKBase
{
	private static List<googleShopItem> s_dictPropsId;
	private string productIsString = string.Empty;
	protected override void init()
	{
		initPropsId();
		initGoogle();
	}
   
	IEnumerator _sendMsgToFishSvr(string msg)
	{
		HttpGetMode http = new HttpGetMode(Singleton<CSeverConfig>.instance.getRechargeServer(), "/googleplayresult.aspx");
		http.addParam("uin", Global.userInfo.uin);
        // Reads curpay.price, so PayResult needs a current payment; msg is appended as-is to the
        // built query string.
        http.addParam("amount", curpay.price);
		string url = http.getUrl() + msg;
        WWW www = new WWW(url);
        yield return www;

        WaitWindow.instance.hide();
		if (null != www.error)
		{
		}
	}

    public void PayResult(string msg)
    {
        StartCoroutine(_sendMsgToFishSvr(msg));
    }


	private void initGoogle()
	{
	}



	/// <summary>
	/// googleplay商店的道具id,配置于googleShop.json里
	/// </summary>
	private void initPropsId()
	{
		productIsString = string.Empty;
		// The list is static and filled once per process; later init calls return here after
		// clearing productIsString.
		if (null != s_dictPropsId && 0 < s_dictPropsId.Count)
		{
			return;
		}
		if (null == s_dictPropsId)
		{
			s_dictPropsId = new List<googleShopItem>();
		}
		TextAsset json = DataManager.getAsset("tDictGoogleShop");
		if (null == json)
		{
			return;
		}
		s_dictPropsId.Clear();
		LitJson.JsonData data = LitJson.JsonMapper.ToObject(json.text);
		for (int i = 0; i < data.Count; ++i)
		{
			var tempItem = new googleShopItem();
			tempItem.product = int.Parse(data[i]["product"].ToString());
			tempItem.status = int.Parse(data[i]["status"].ToString());
			tempItem.price = int.Parse(data[i]["price"].ToString());
			tempItem.type = int.Parse(data[i]["type"].ToString());
			tempItem.itemId = data[i]["item"].ToString();
			// Every field is parsed before filtering, so a row with a non-numeric value throws
			// even if it would have been skipped.
			if (tempItem.product != Global.product || tempItem.status != 1)
			{
				continue;
			}

			s_dictPropsId.Add(tempItem);
			// For ids a and b the string becomes "a,b".
			if(string.IsNullOrEmpty(productIsString))
			{
				productIsString += tempItem.itemId;
			}else{
				productIsString = productIsString + "," +  tempItem.itemId;
			}
		}
	}

	/// <summary>
	/// 通过游戏物品数量获得商品id(通过实际充值的钱)
	/// isVip:是否是会员
	/// </summary>
	/// <param name="amount"></param>
	/// <returns></returns>
	public static string getItemId(int price, bool isVip)
	{
		// Returns the first match in file order, needing type 1 for VIP and type 0 otherwise; e.g.
		// price 6 with isVip false gives the first type-0 item priced 6, or an empty string if
		// none exists.
		foreach (var item in s_dictPropsId)
		{
			if(item.price == price){
				if(isVip && item.type == 1){
					return item.itemId;
				}else if(!isVip && item.type == 0){
					return item.itemId;
				}
			}
		}
		return string.Empty;
	}

	public void Complain(string text)
	{
		WaitWindow.instance.hide();
		string strMessage = "当前无法进行支付,请确定您所在地区支持Google Play支付或重启游戏再试!";
		NotifyWindow.instance.showMessage(strMessage, 1);
	}
}
