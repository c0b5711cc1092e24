/*
 * Generic factory pairing a PayBase model type P with a controller component type M. Each
 * getPayModel call makes a new P, while the controller is added to the GameManager object once and
 * then cached.
 */
using UnityEngine;

/// <summary>
/// SDK工厂
/// </summary>
/// <typeparam name="P">支付模型</typeparam>
/// <typeparam name="M">显示模型</typeparam>
public class SDKFactory<P, M> : ISDKFactory where P:PayBase,new() where M:MonoBehaviour
{
    private SDKBase theController;
    private string _channelName = string.Empty;
    public SDKFactory(string name)
    {
        _channelName = name;
    }

    public NewPayManager.PayChannel channel { get; set; }

    public PayBase getPayModel()
    {
        return new P();
    }

    public SDKBase getPayController()
    {
        if (null == theController)
        {
            var controller = GameManager.instance.gameObject.AddComponent<M>();
            // If M does not derive from SDKBase the cast gives null, an error is logged, and the
            // next call adds another M.
            theController = controller as SDKBase;
            if (null != theController)
            {
                theController.channel = _channelName;
            }
            else
            {
                DebugProcess.addError("add theController error");
			}
        }
        return theController;
    }

    public string channelName
    {
        get { return _channelName; }
    }

	public void init()
	{
		getPayController();
	}
}
