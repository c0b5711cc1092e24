/*
 * Drives a pop-up payment window. Awake finds the window and its child controls by fixed paths,
 * then wires the close button and three payment buttons. Callers fill the item labels with
 * setItemInfo and open the window with showPanel. Any payment button closes the window and passes
 * a channel string to PayManager. The static instance is set in Awake, so other code can reach the
 * panel only after this component has awoken.
 */
using UnityEngine;

public class PinppPayChannel : MonoBehaviour
{
    /// <summary>
    /// Holds the most recently awoken panel and stays null until Awake runs.
    /// </summary>
    public static PinppPayChannel instance = null;

    private GameObject _window = null;
    private GameObject _closeBtn = null;
    private UILabel _itemNameLabel = null;
    private UILabel _itemPriceLabel = null;
    private GameObject _alipayBtn = null;
    private GameObject _yeepayBtn = null;
    private GameObject _wechatBtn = null;

    private bool isPanelActive;

    public bool PanelActive
    {
        get { return isPanelActive; }
        set { isPanelActive = value; }
    }

    private void Awake()
    {
        instance = this;

        // The paths are relative to this object, so a renamed or moved child makes Awake throw a
        // NullReferenceException here.
        _window = transform.Find("Window").gameObject;
        _closeBtn = transform.Find("Window/CloseBtn").gameObject;
        _itemNameLabel = transform.Find("Window/ItemNameLabel").GetComponent<UILabel>();
        _itemPriceLabel = transform.Find("Window/ItemPriceLabel").GetComponent<UILabel>();
        _alipayBtn = transform.Find("Window/AlipayBtn").gameObject;
        _yeepayBtn = transform.Find("Window/YeepayBtn").gameObject;
        _wechatBtn = transform.Find("Window/WechatBtn").gameObject;

        UIEventListener.Get(_closeBtn).onClick = (GameObject go) => {
            showPanel(false);
        };
        UIEventListener.Get(_alipayBtn).onClick = (GameObject go) => {
            _pay("Alipay");
        };
        UIEventListener.Get(_yeepayBtn).onClick = (GameObject go) => {
            _pay("Yeepay");
        };
        UIEventListener.Get(_wechatBtn).onClick = (GameObject go) => {
            _pay("Wechat");
        };
    }

    public void showPanel(bool bShow)
    {
        // PanelActive matches the window's real state only when changes go through this method.
        PanelActive = bShow;
        _window.SetActive(bShow);
    }

    private void _pay(string payChannel)
    {
        // The window is hidden before the request is sent, so it closes whichever button was
        // pressed, even for a string the switch does not handle.
        showPanel(false);

        switch (payChannel)
        {
            case "Alipay":
				PayManager.instance.PingppPay("alipay&zz");
                break;
            case "Yeepay":
				PayManager.instance.PingppPay("yeepay_wap&szz|ddd");
                break;
            case "Wechat":
				PayManager.instance.PingppPay("wx&zz");
                break;
            default:
                break;
        }
    }

    public void setItemInfo(string itemName, string itemPrice)
    {
        _itemNameLabel.text = itemName;
        _itemPriceLabel.text = itemPrice;
    }
}
