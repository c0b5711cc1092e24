/*
 * Base payment model that gets an order id from the recharge server and then hands off to a
 * subclass to pay. init stores the item and resolves its display name and product id. The Pay
 * coroutine builds a GET request to the VIP or normal URL, waits for it, parses the JSON reply
 * into _orderId, then calls callPay and onFinish. Subclasses override the add*Param,
 * parse*OrderId, callPay and onFinish hooks; failures hide the wait window and show a message.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;


/// <summary>
/// 支付类
/// </summary>
public class PayBase
{
	/// <summary>
	/// Expiry callback for the wait window shown by Pay; NewPayManager assigns it before calling
	/// init.
	/// </summary>
	public WaitWindow.func onTime;
	/// <summary>
	/// Sent to the server as payfrom by addVipParam; each model picks its value through
	/// server_channel.
	/// </summary>
	public enum SERVER_CHANNEL
	{
		UNKNOWN = 0,
		PINGPPPAYTYPE = 1,
		BAIDUPAYTYPE = 2,
		IAPTYPE = 3,
		QIHOOPAYTYPE = 4,
		BAIDUMOBILEGAMEPAYTYPE = 5,
		XIAOMIPAYTYPE = 6,
		MIGUPAYTYPE = 7,
		IPAYTYPE = 8,
		BAIDUTBTYPE = 9,
		PAYMENTWALLTYPE = 10,
        ANZHITYPE = 11,
		WAN360TYPE = 12,
		OPPOTYPE = 13,
		QQBROWSERTYPE = 14,
		HUAWEITYPE = 15,
		GOOGLETYPE = 16,
	}

	protected SERVER_CHANNEL server_channel = SERVER_CHANNEL.UNKNOWN;

	protected string itemName = string.Empty;
	protected string itemID = string.Empty;
	protected string productId = string.Empty;
    protected string _strPayChannel = string.Empty;
	protected string _orderId = string.Empty;
	protected int _recharge_id = 0;
	protected int _price = 0;
	protected RechargeItem _payItem;
	/// <summary>
	/// Empty in the base class, so initOrderHttp returns null for normal items unless a subclass
	/// sets a URL.
	/// </summary>
	protected string _strNormalUrl = string.Empty; //请求订单接口的url
	protected string _strVipUrl = string.Empty;    //请求vip订单接口的url

	private NewPayManager.PayChannel _payChannel = NewPayManager.PayChannel.PAY_360;
	private WWW _www;
	/// <summary>
	/// source is copied from Global at construction, so later changes to Global.source do not reach
	/// an existing model.
	/// </summary>
	public PayBase()
	{
		source = Global.source;

		_strVipUrl = "/thirdpay.aspx";
	}

	public RechargeItem payData
	{
		get { return _payItem; }
	}

	public NewPayManager.PayChannel paychannle
	{
		get { return _payChannel; }
		set { _payChannel = value; }
	}

	public string strPayChannel
	{
		get { return _strPayChannel; }
		set { _strPayChannel = value; }
	}

	public int price
	{
		get { return _price; }
		set { _price = value; }
	}

	public int recharge_id
	{
		get { return _recharge_id; }
		set { _recharge_id = value; }
	}

	public string orderId
	{
		get { return _orderId; }
		set { _orderId = value; }
	}

	public int source { get; set; }

	public virtual void init(RechargeItem item)
	{
		_payItem = item;
		_price = item.price;
		getShopItemInfo();
	}

	public virtual void release()
	{
		try
		{
			// _www is null until Pay runs; the empty catch absorbs that and any Dispose failure,
			// so release can be called at any point.
			_www.Dispose();
		}
		catch (System.Exception)
		{
		}
	}

	/// <summary>
	///  初始化获取订单ID信息
	/// </summary>
	/// <returns></returns>
	protected HttpGetMode initOrderHttp(string url)
	{
        // Returns null for an empty path. Otherwise the request targets the recharge server with
        // uin, channel, deviceid, source and amount, where amount is the price set in init.
        if (string.IsNullOrEmpty(url))
        {
            return null;
        }
		var http = new HttpGetMode(Singleton<CSeverConfig>.instance.getRechargeServer(), url);
		http.addParam("uin", Global.userInfo.uin);
		http.addParam("channel", Global.channel);
		http.addParam("deviceid", GameManager.instance.device_id);
		http.addParam("source", source);
		http.addParam("amount", price);
		return http;
	}
	/// <summary>
	/// 增加Normal参数，普通人民币充值方式
	/// </summary>
	/// <returns></returns>
	protected virtual bool addNormalParam(HttpGetMode http)
	{
		return true;
	}

	/// <summary>
	/// 增加Vip参数，主要指DisCount折扣这种方式
	/// </summary>
	/// <returns></returns>
	protected virtual bool addVipParam(HttpGetMode http)
	{
		// VIP orders identify the product by recharge id and tag the path with the numeric
		// server_channel, e.g. a model using GOOGLETYPE sends payfrom=16.
		http.addParam("rechargeid", _payItem.id);
		http.addParam("payfrom", (int)server_channel);
		return true;
	}

	/// <summary>
	/// 最后真正的调用支付
	/// </summary>
	/// <returns></returns>
	protected virtual bool callPay()
	{
		DebugProcess.addLog("orderid：" + orderId);
		DebugProcess.addLog("itemName：" + itemName);
		DebugProcess.addLog("itemID：" + itemID);

		return true;
	}

	/// <summary>
	/// 获取物品信息
	/// </summary>
	protected void getShopItemInfo()
	{
		// Name and product id depend on the item kind: VIP items take both from the recharge table
		// by id; type 1 formats a localized name with the price; type 98 takes the item's name and
		// the productID of the first recharge entry with the same price and type. Any other type
		// only shows a message and leaves both values empty.
		itemID = _payItem.id.ToString();
		if (_payItem.isVip)
		{
			var model = Singleton<DataManager>.instance.getRecharge((int)_payItem.id);
			if (null != model)
			{
				itemName = model.name;
				productId = model.productID;
			}
            
		}
        else if (_payItem.type == 1)//配置中也type==1，购买应该不会吧
        {
            itemName = string.Format(LanguageMgr.getValue(150126), _payItem.price);
        }
		else if (_payItem.type == 98)//道具
		{
			var itemData = Singleton<DataManager>.instance.getItem(_payItem.id);
			if (null != itemData)
			{
				itemName = itemData.name;
			}
            var allData = Singleton<DataManager>.instance.rechargeList;
            int n = allData.Count;
            for (int i = 0; i < n; ++i)
            {
                // price was set from the item in init before this runs, e.g. a type-98 item priced
                // 6 takes the productID of the first recharge entry with price 6 and type 98.
                if ((price == allData[i].price) && _payItem.type == allData[i].type)
                {
                    productId = allData[i].productID;
                    break;
                }
            }
		}
		else
		{
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(150110), 1);
		}

		DebugProcess.addLog("productId = " + productId);
	}

    /// <summary>
    /// 获取订单ID
    /// </summary>
    /// <returns></returns>
    protected bool parseGetOrderIdResult(string result)
    {
        if (string.IsNullOrEmpty(result))
        {
            return false;
        }
        JsonData json = JsonMapper.ToObject(result);
        // The item's VIP flag, not the reply, decides which parser applies.
        if (_payItem.isVip)
        {
			return parseVipOrderId(json);
        }
        return parseNormalOrderId(json);
    }

	/// <summary>
	/// 获取订单地址--Normal类型
	/// </summary>
	/// <returns></returns>
	protected virtual bool parseNormalOrderId(JsonData json)
	{
		if (null == json)
		{
			return false;
		}
		string strResult = string.Empty;
		// Accepts either a Result or a result key; success requires the value to be exactly the
		// string "0".
		if (!getJsonData("Result", json, out strResult) && !getJsonData("result", json, out strResult))
		{
			return false;
		}
        //result,非0为错误
		if (!strResult.Equals("0"))
		{
			return false;
		}
		string strorderid = string.Empty;
		//获取的订单号必须是orderid
        if (!getJsonData("orderid", json, out strorderid)&& !getJsonData("ErrMsg", json, out strorderid))
        {
            return false;
        }
		_orderId = strorderid;
		return true;
	}

	/// <summary>
	/// 获取订单地址--会员类型
	/// </summary>
	/// <returns></returns>
	protected virtual bool parseVipOrderId(JsonData json)
	{
		string strResult = string.Empty;
		// Only the capitalized Result key and the orderid key are read for VIP replies.
		if (!getJsonData("Result", json, out strResult))
		{
			return false;
		}
        //result,非0为错误
		if (!strResult.Equals("0"))
		{
			return false;
		}
		string strorderid = string.Empty;
		//获取的订单号必须是/vip/orderid
		if (!getJsonData("orderid", json, out strorderid))
		{
			return false;
		}
		_orderId = strorderid;
		return true;
	}

    /// <summary>
    /// 获取json中的数据对
    /// </summary>
    /// <param name="key"></param>
    /// <param name="json"></param>
    /// <param name="strValue"></param>
    /// <returns></returns>
    protected bool getJsonData(string key, JsonData json, out string strValue)
    {
        // strValue is reset first, so every false return leaves it empty. A key that is present
        // but has an empty value also counts as missing, e.g. {"orderid":""} fails.
        strValue = string.Empty;
        if (string.IsNullOrEmpty(key) || null == json)
        {
            return false;
        }
        if (((IDictionary)json).Contains(key) == false)
        {
            return false;
        }
        strValue = json[key].ToString();
        if (string.IsNullOrEmpty(strValue))
        {
            return false;
        }
        return true;
    }

	protected virtual bool onFinish()
	{
		return true;
	}

	public virtual IEnumerator Pay()
	{
		// Shows the wait window with 30 and onTime as the expiry callback; once an order id
		// arrives it is shown again with 0.
		WaitWindow.instance.showWaitWindow(30, onTime);
		HttpGetMode http;
		if (_payItem.isVip)    // 会员
		{
			http = initOrderHttp(_strVipUrl);
			addVipParam(http);
		}
		else
		{
			http = initOrderHttp(_strNormalUrl);
			addNormalParam(http);
		}
		// Kept on the instance so release can dispose a pending request when a payment is replaced
		// or times out.
		_www = new WWW(http.getUrl());
		yield return _www;
		if (null != _www.error)
		{
			WaitWindow.instance.hide();
			DebugProcess.addError("Pay error: " + _www.error);
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130329), 1);
			yield break;
		}

		DebugProcess.addLog(_www.text);
		// parseGetOrderIdResult fills _orderId for callPay to use; a false return from callPay
		// ends the coroutine without onFinish.
		if (!parseGetOrderIdResult(_www.text))
		{
			DebugProcess.addError("Pay Failed: " + _www.text);
			WaitWindow.instance.hide();
			NotifyWindow.instance.showMessage(LanguageMgr.getValue(130346), 1);
			yield break;
		}
		WaitWindow.instance.showWaitWindow(0);
		if (!callPay())
		{
			WaitWindow.instance.hide();
			yield break;
		}
		onFinish();
	}

	public virtual void onSucc()
	{
		// Only VIP purchases notify the game server here, sending the user's uin and the recharge
		// id; this base method does nothing for normal purchases.
		if (_payItem.isVip)
		{
			FishStructs.BuyRetDiscountGiftRequest s = new FishStructs.BuyRetDiscountGiftRequest();
			s.uin = Global.userInfo.uin;
			s.recharge_id = _payItem.id;
			NetManager.Instance.sendMessage(s, SEVER_TYPE.GAME_SERVER);
		}
	}
}
