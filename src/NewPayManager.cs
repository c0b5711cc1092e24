/*
 * MonoBehaviour singleton that maps payment channels to SDK factories and runs purchases. Init
 * registers only the Google factory and selects it. pay resolves the current channel's factory,
 * builds a fresh PayBase model, makes it the controller's current payment and starts its Pay
 * coroutine. onTimeOut is given to each model and, when the wait window expires, releases the
 * current payment and stops GameManager coroutines.
 */
using UnityEngine;
using System.Collections.Generic;
using Debugger;

/// <summary>
/// 支付管理器
/// </summary>
public class NewPayManager : SingletonMonoBehavior<NewPayManager>
{
    /// <summary>
    /// SetPayChannel parses these values from strings, e.g. "200" selects PAY_GOOGLE; the values
    /// are not contiguous.
    /// </summary>
    public enum PayChannel
    {
        PAY_UNKOWN = -1,
		PAY_360 = 3,//支付宝
		PAY_BAIDU = 6,//百度钱包支付
		PAY_MI = 7,//小米支付
		PAY_MIGU = 10,//咪咕支付
		PAY_IAPPPAY = 11, //爱贝支付
		PAY_BAIDU_TB = 12,//百度推啊支付
		PAY_IOS    = 100,//IOS支付
        PAY_IOS_IAPP = 101,//ios验证由receipt改为transactionIdentifier
		PAY_GOOGLE = 200,//google支付
		PAY_OPPO = 14,//oppo支付
		PAY_TENCENT_BROWER = 15, // 15腾讯手Q浏览器支付
		PAY_HUA_WEI = 16, // 华为支付
		PAY_ANZHI = 1101,//安智支付
    }
    //pc支付通道
    private Dictionary<PayChannel, ISDKFactory> _sdkList = new Dictionary<PayChannel, ISDKFactory>();
	public PayChannel thisChannel
	{
		get;
		set;
	}

	public void payDebug(string msg)
	{
		DebugProcess.addLog(msg);
	}

	public string sdkUserid {get;set;}

	protected override void Init()
    {
        sdkUserid = string.Empty;

		_sdkList.Add(PayChannel.PAY_GOOGLE, new SDKFactory<PayGoogle, SdkGoogle>("google"));
		SetPayChannel(string.Format("{0}",(int)PayChannel.PAY_GOOGLE));
    }

	/// <summary>
	/// 设置支付通道
	/// 这个方法要在Init方法调用后才能调用
	/// </summary>
	/// <param name="payChannel"></param>
	public void SetPayChannel(string payChannel)
	{
		// int.Parse throws on non-numeric input; a number with no matching member is still cast
		// and stored, and getSDKFactory then returns null for it.
		this.thisChannel = (PayChannel)(int.Parse(payChannel));
        DebugProcess.addLog("payChannel=" + this.thisChannel);
		// Called for its side effect: the factory's init creates its controller component if none
		// exists yet.
		getSDKFactory(thisChannel);
	}

    /// <summary>
    /// Returns null for unregistered channels. Every successful lookup also calls init, which for
    /// SDKFactory reuses its cached controller after the first call.
    /// </summary>
    private ISDKFactory getSDKFactory(PayChannel channel)
    {
        if (_sdkList.ContainsKey(channel))
        {
            var sdk = _sdkList[channel];
			if (null != sdk)
			{
				sdk.init();
			}
            return sdk;
        }
        return null;
    }

    /// <summary>
    /// 购买道具
    /// </summary>
    /// <param name="item"></param>
	public void pay(RechargeItem item)
    {
        if (null == item)
        {
            return;
        }

		WaitWindow.instance.hide();
        // Copied into a local so the SwitchAnzhi override affects only this purchase and leaves
        // the stored channel unchanged.
        PayChannel thisChannel = this.thisChannel; //下面的路径有改变这个值的行为
		if (Global.SwitchAnzhi == 1)
		{
			thisChannel = PayChannel.PAY_ANZHI;
		}
		ISDKFactory payFactory = getSDKFactory(thisChannel);
        if (null == payFactory)
        {
            return;
        }

        UserOperator.startPay(payFactory.channelName, item.price.ToString());
        // 弹出购物收银台
        PayBase payModel = payFactory.getPayModel();
        if (null == payModel)
        {
            return;
        }
		// The previous payment on the controller is released before the new model replaces it,
		// which disposes its pending web request.
		payFactory.getPayController().release();
		payFactory.getPayController().curpay = payModel;
        // 配置参数
		payModel.onTime = onTimeOut;
		payModel.init(item);
        StartCoroutine(payModel.Pay());
    }

	public void onTimeOut()
	{
		try
		{
			// Uses the stored channel, not any per-purchase override; the catch absorbs a missing
			// factory or current payment so the UI cleanup below still runs.
			ISDKFactory payFactory = getSDKFactory(thisChannel);
			payFactory.getPayController().curpay.release();
		}
		catch (System.Exception)
		{
		}
		GameManager.instance.StopAllCoroutines();
		WaitWindow.instance.hide();
		NotifyWindow.instance.showMessage(LanguageMgr.getValue(130328), 1);
	}

	private void addExitGameEvent(string str)
	{
		MainApp.Instance.OnExit += exitGame;
	}

	private void exitGame()
	{
	}
}
