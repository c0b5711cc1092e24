/*
 * MonoBehaviour controller for a payment channel that holds the current PayBase and takes result
 * strings such as success or fail. rechargeResult maps the result to a message and an operation
 * code, reports it with the channel name and price, then releases the payment.
 */
using UnityEngine;
using Debugger;

public class SDKBase : MonoBehaviour
{
	public PayBase curpay
	{
		get;
		set;
	}

	public string channel
	{
		get;
		set;
	}

	// Use this for initialization
	private void Start()
	{
		init();
	}

	protected virtual void init()
	{

	}

	// 用户id
	public void setUserId(string user_id)
	{
		DebugProcess.addLog("用户 id:" + user_id);
		// Stored on NewPayManager rather than on this controller, so the id is shared by all
		// controllers.
		SingletonMonoBehavior<NewPayManager>.instance.sdkUserid = user_id;
	}
	// 充值结果
	public void rechargeResult(string res)
	{
		WaitWindow.instance.hide();
		// Without a current payment the result is dropped: no success handling, message or report,
		// only the wait window is hidden.
		if (null == curpay)
		{
			return;
		}
		string operateType = string.Empty;
		string content = string.Empty;
		if (res == "success")
		{
			if (null != curpay)
			{
				curpay.onSucc();
			}
			NotifyWindow.instance.showMessage("支付成功", 1);
			operateType = "D004";
		}
		else if (res == "fail")
		{
			NotifyWindow.instance.showMessage("支付失败", 1);
			operateType = "D008";
		}
		else if (res == "cancel")
		{
			NotifyWindow.instance.showMessage("支付取消", 1);
			operateType = "D009";
		}
		else if (res == "invalid")
		{
			NotifyWindow.instance.showMessage("无效支付", 1);
			operateType = "D010";
		}
		// An unrecognized result still sends a report, with an empty operation type, e.g.
		// "&paychannel=google&credit=6".
		content = "&paychannel=" + this.channel;
		if (null != curpay)
		{
			content += "&credit=" + curpay.price;
		}
		UserOperator.sendOparation(operateType, content);
		release();
	}

	public void payDebug(string msg)
	{
		DebugProcess.addLog(msg);
	}

    public void release()
    {
        if (null != curpay)
		{
			curpay.release();
		}
		curpay = null;
    }

	public void OnApplicationFocus(bool focus)
	{
		// Heartbeat delay warnings change only while a payment is pending: off when focus leaves,
		// and on again when it returns only if a scene is active.
		if (null == curpay)
		{
			return;
		}
		if (focus)
		{
			if (Singleton<SceneManager>.instance.isInScene())
			{
				Singleton<ClientHeartBeat>.instance.showDelayWarn = true;
			}
		}
		else
		{
			Singleton<ClientHeartBeat>.instance.showDelayWarn = false;
		}
	}
}
