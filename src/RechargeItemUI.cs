/*
 * Fills one item of the recharge shop from a RechargeData record and starts a purchase when the
 * item is clicked. updateUI picks a sprite or a downloaded texture for the icon and sets the name,
 * price, badge and description. It also keeps the record for later. A click opens a confirmation
 * message, and its confirm callback asks the recharge manager to check a purchase for that
 * record's ID and price. Icons that are not yet in the asset cache are queued under their URL in
 * the shop panel's url table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// 充值面板中道具UI
/// </summary>
public class RechargeItemUI : MonoBehaviour {

    public static RechargeItemUI instance;
    private UISprite _itemSprite;
    private UITexture _itemTexture;
    private UILabel _itemNameLabel;
    private UILabel _desLabel;
    private UISprite _statusSprite;
    private UILabel _priceLabel;

    private int rechargePrice;

    private RechargeData _rechargeData;

    void Awake ()
    {
        instance = this;
	// The sprite and the texture are both taken from the same child. updateUI enables only one of
	// them.
	_itemSprite = transform.Find("ItemBg/ItemSprite").GetComponent<UISprite>();
	_itemTexture = transform.Find("ItemBg/ItemSprite").GetComponent<UITexture>();
        _itemNameLabel = transform.Find("ItemBg/ItemNameLabel").GetComponent<UILabel>();
        _desLabel = transform.Find("ItemBg/DesLabel").GetComponent<UILabel>();

        _statusSprite = transform.Find("StatusBg/StatusSprite").GetComponent<UISprite>();

        _priceLabel = transform.Find("ItemBg/PriceLabel").GetComponent<UILabel>();
    }

    /// <summary>
    /// 更新显示
    /// </summary>
    public void updateUI(RechargeData recharge)
    {
        rechargePrice = recharge.price;
        _rechargeData = recharge;

        // An icon that starts with http is treated as remote and looked up in the asset cache by
        // its file name. A URL ending in /a/icon.png is looked up as icon.png.
        if (recharge.icon.StartsWith("http"))
        {
            _itemSprite.enabled = false;
            _itemTexture.enabled = true;

            string textureName = Path.GetFileName(recharge.icon);

            Texture2D tex = Singleton<AssetManager>.instance.getTexture(textureName);
            if (tex != null)
            {
                _itemTexture.mainTexture = tex;
            }
            else
            {
                // On a cache miss, this texture is added to the list kept for the URL, and the
                // list is created the first time that URL is seen. Several items with the same
                // icon share one list.
                if (!ShopPanel.Instance.urls.ContainsKey(recharge.icon))
                {
                    ShopPanel.Instance.urls.Add(recharge.icon, new List<UITexture>());
                }
                ShopPanel.Instance.urls[recharge.icon].Add(_itemTexture);
            }
        }
        else
        {
            _itemSprite.enabled = true;
            _itemTexture.enabled = false;
            _itemSprite.spriteName = recharge.icon;
        }
        _itemSprite.MakePixelPerfect();

        _itemNameLabel.text = recharge.name;
        // A description of "0" means no text.
        if (recharge.des != "0")
        {
            _desLabel.text = recharge.des;
        }
        else
        {
            _desLabel.text = string.Empty;
        }

		_priceLabel.text = recharge.price + LanguageMgr.getValue(130173); 
        // NORMAL hides the whole badge by deactivating the status sprite's parent. The other two
        // statuses only change the sprite name, and any other value leaves the badge as it was.
        if (recharge.status == (int)Recharge.RECHARGE_STATUS.NORMAL)
        {
            _statusSprite.transform.parent.gameObject.SetActive(false);
        }
        else if (recharge.status == (int)Recharge.RECHARGE_STATUS.RECOMMENDED)
        {
            _statusSprite.spriteName = "荐";
        }
        else if (recharge.status == (int)Recharge.RECHARGE_STATUS.NEW)
        {
            _statusSprite.spriteName = "热";
        }

        // A gift string has the form type:amount; "2:5000" splits into type 2 and amount 5000,
        // which HallWindow.setNumberFormat formats. The result replaces the description set above.
        // dailyGift takes priority over extraGift, and "0" means none. int.Parse throws on text
        // that is not a number, and a string without a colon fails at datas[1].
        if (recharge.dailyGift != "0")
        {
            string[] datas = recharge.dailyGift.Split(':');

            int moneyType = int.Parse(datas[0]);
            string amount = HallWindow.setNumberFormat(int.Parse(datas[1]));

            // A type other than Coin, Condolences or Ticket leaves the earlier description in
            // place.
            if (moneyType == (int)FishStructs.moneyType.Coin)
            {
                _desLabel.text = LanguageMgr.getValue(130176) + amount + LanguageMgr.getValue(130079);
            }
            else if (moneyType == (int)FishStructs.moneyType.Condolences)
            {
                _desLabel.text = LanguageMgr.getValue(130176) + amount + LanguageMgr.getValue(130044);
            }
            else if (moneyType == (int)FishStructs.moneyType.Ticket)
            {
                _desLabel.text = LanguageMgr.getValue(130176) + amount + LanguageMgr.getValue(130045);
            }

        }
        else if (recharge.extraGift != "0")
        {
            string[] datas = recharge.extraGift.Split(':');

            int moneyType = int.Parse(datas[0]);
            string amount = HallWindow.setNumberFormat(int.Parse(datas[1]));

            if (moneyType == (int)FishStructs.moneyType.Coin)
            {
                _desLabel.text = LanguageMgr.getValue(130177) + amount + LanguageMgr.getValue(130079);
            }
            else if (moneyType == (int)FishStructs.moneyType.Condolences)
            {
                _desLabel.text = LanguageMgr.getValue(130177) + amount + LanguageMgr.getValue(130044);
            }
            else if (moneyType == (int)FishStructs.moneyType.Ticket)
            {
                _desLabel.text = LanguageMgr.getValue(130177) + amount + LanguageMgr.getValue(130045);
            }
        }

    }


    /// <summary>
    /// NGUI sends this as its click message. Nothing is requested until the user confirms the
    /// message.
    /// </summary>
    public void OnClick()
    {
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130150), 2, confirm, false);
    }

    private void confirm()
    {
        // Uses the record and price stored by updateUI, so updateUI must have run before any
        // click.
        RechargeManager.Instance.reqRechargeCheck(new RechargeItem((uint)_rechargeData.ID, rechargePrice, 1, false));
    }



}
