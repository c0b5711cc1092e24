/*
 * Popup offering one VIP-level item at a discount, with the original and current prices side by
 * side. Each time the object is enabled, Init reloads the title and prices for
 * Global.VipInfoVipLevel. The purchase button hands off to RechargeManager, and cancel deactivates
 * the object.
 */
using UnityEngine;

public class VipGift : MonoBehaviour
{
    private static VipGift instance;

    public static VipGift Instance
    {
        get { return instance; }
    }

    UILabel origin_price;

    UILabel origin_des;

    UILabel current_price;

    UILabel current_des;

    GameObject BtnPurchase;

    GameObject BtnConcel;

    UILabel titleLabel;

    void Awake()
    {
        instance = this;
        origin_des = this.transform.Find("gift/itemOrigin/desLabel").GetComponent<UILabel>();
        origin_price = this.transform.Find("gift/itemOrigin/priceLabel").GetComponent<UILabel>();
        current_des = this.transform.Find("gift/itemCurrent/desLabel").GetComponent<UILabel>();
        current_price = this.transform.Find("gift/itemCurrent/priceLabel").GetComponent<UILabel>();
        titleLabel = this.transform.Find("bg/Title/Label").GetComponent<UILabel>();
        BtnPurchase = this.transform.Find("BtnPurchase").gameObject;
        BtnConcel = this.transform.Find("BtnConcel").gameObject;

        UIEventListener.Get(BtnPurchase).onClick = (go) => {
            RechargeManager.Instance.purchaseNotifyWindow();
        };
        UIEventListener.Get(BtnConcel).onClick = (go) => {
            show(false);
        };
    }

    enum CURRENCY
    {
        DIAMOND=1,
        GOLD,
        TICKET       
    }

    /// <summary>
    /// Refreshing on enable keeps the labels in step with the level set before the popup opens.
    /// </summary>
    void OnEnable()
    {
        Init();
    }

    void OnDisable()
    {
        show(false);
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="isShow"></param>
    public void show(bool isShow)
    {
        this.gameObject.SetActive(isShow);
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init()
    {
        titleLabel.text =string.Format(LanguageMgr.getValue(140884),Global.VipInfoVipLevel);
        VipDataGift gift = DataManager.instance.getVipItem(Global.VipInfoVipLevel);
        // With no gift for that level, the title is still updated but the item and price labels
        // keep their previous text.
        if (gift == null)
            return;
        string currency = getCurrency(gift.CURRENCY);
        string itemDes = DataManager.instance.getItem((uint)gift.ITEM_TYPEID).name;
        origin_des.text = itemDes;
        origin_price.text = "原价" + currency + gift.PRICE.ToString();
        current_des.text = itemDes;
        // The current price is PRICE minus DISCOUNT, so 100 and 20 show 80. Prices are shown here
        // without the 0.01 scaling.
        current_price.text = "现价" + currency + (gift.PRICE - gift.DISCOUNT).ToString();
    }

    private string getCurrency(int type)
    {
        // Codes follow CURRENCY's numbering. Codes 1 and 2 get their own names, while 3 and any
        // unknown code fall back to the same key, 130045.
        string name = LanguageMgr.getValue(130045);
        if (type == 3)
        {
            name = LanguageMgr.getValue(130045);
        }
        else if (type == 2)
        {
            name = LanguageMgr.getValue(130044);
        }
        else if (type == 1)
        {
            name = LanguageMgr.getValue(130046);
        }
        return name;
    }
}
