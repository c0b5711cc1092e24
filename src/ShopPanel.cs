using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The shop: the items of ShopManager's list on the tab of their type. A shop item is paid for as a
/// recharge, so each one is shown by a RechargeItemUI from the recharge row of its id.
/// </summary>
public class ShopPanel : MonoBehaviour
{
    public GameObject rechargeItemPrefab;

    /// <summary>
    /// Item icons waiting on a download, by URL, so that one download fills every icon of that URL.
    /// </summary>
    public Dictionary<string, List<UITexture>> urls = new Dictionary<string, List<UITexture>>();

    private GameObject _window;
    private GameObject _closeButton;
    private GameObject _grid;
    private UILabel _goldLabel;
    private UILabel _moneyLabel;
    private List<UIToggle> _toggleList = new List<UIToggle>();
    private int _curToggle;
    private List<GameObject> _itemList = new List<GameObject>();

    private static ShopPanel _instance;

    public static ShopPanel Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;

        _window = transform.Find("Window").gameObject;
        _closeButton = transform.Find("Window/BtnClose").gameObject;
        _grid = transform.Find("Window/Scroll View/Grid").gameObject;
        _goldLabel = transform.Find("Window/GoldLabel").GetComponent<UILabel>();
        _moneyLabel = transform.Find("Window/MoneyLabel").GetComponent<UILabel>();

        _toggleList.Add(transform.Find("Window/Toggle/toggle0").GetComponent<UIToggle>());
        _toggleList.Add(transform.Find("Window/Toggle/toggle1").GetComponent<UIToggle>());
        _toggleList.Add(transform.Find("Window/Toggle/toggle2").GetComponent<UIToggle>());

        UIEventListener.Get(_closeButton).onClick = delegate(GameObject go) { Show(false); };
        UIEventListener.Get(_toggleList[0].gameObject).onClick = delegate(GameObject go) { switchToggle(0); };
        UIEventListener.Get(_toggleList[1].gameObject).onClick = delegate(GameObject go) { switchToggle(1); };
        UIEventListener.Get(_toggleList[2].gameObject).onClick = delegate(GameObject go) { switchToggle(2); };
    }

    public void Show(bool visible)
    {
        _window.GetComponent<ShowAnimation>().Show(visible);
        if (visible)
        {
            updateShopUI();
        }
        else
        {
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
    }

    /// <summary>
    /// Opens the shop on the given tab. As with the hall's shop button, a shop list not yet
    /// received is asked for, and its arrival opens the shop.
    /// </summary>
    public void switchToggle(int index)
    {
        _curToggle = index;
        if (HallController.Instance.NowWin == HallSunWin.Shop)
        {
            updateShopUI();
        }
        else if (Singleton<ShopManager>.instance.shopInfoList.Count > 0)
        {
            HallController.Instance.ChangeWindow(HallSunWin.Shop);
        }
        else
        {
            Singleton<ShopManager>.instance.reqShopList(ShopListRequestType.Shop);
        }
    }

    /// <summary>
    /// Receives the hall's labels as they stand, already abbreviated.
    /// </summary>
    public void updateGoldAndMoney(string gold, string money)
    {
        _goldLabel.text = gold;
        _moneyLabel.text = money;
    }

    private void updateShopUI()
    {
        _toggleList[_curToggle].value = true;

        // Destroy takes effect at the end of the frame, and the grid lays out on its next update,
        // so the old items are gone by then.
        for (int i = 0; i < _itemList.Count; i++)
        {
            Destroy(_itemList[i]);
        }
        _itemList.Clear();

        List<FishStructs.ShopInfo> shopList = Singleton<ShopManager>.instance.shopInfoList;
        for (int i = 0; i < shopList.Count; i++)
        {
            if (shopList[i].type != _curToggle)
            {
                continue;
            }
            // Items with no recharge row cannot be paid for, so they are left out.
            RechargeData recharge = Singleton<DataManager>.instance.getRecharge((int)shopList[i].item_typeid);
            if (recharge == null)
            {
                continue;
            }

            GameObject item = NGUITools.AddChild(_grid, rechargeItemPrefab);
            // The grid lays items out in name order, which keeps the list order.
            item.name = "item" + (i + 100);
            item.GetComponent<RechargeItemUI>().updateUI(recharge);
            _itemList.Add(item);
        }
        _grid.GetComponent<UIGrid>().repositionNow = true;

        // The items have queued the icons they wait for in urls.
        foreach (KeyValuePair<string, List<UITexture>> url in urls)
        {
            StartCoroutine(downIcon(url.Key, url.Value));
        }
        urls.Clear();
    }

    private IEnumerator downIcon(string url, List<UITexture> icons)
    {
        yield return StartCoroutine(Singleton<AssetManager>.instance.downloadTexture(url));
        Texture2D tex = Singleton<AssetManager>.instance.getTexture(Path.GetFileName(url));
        foreach (UITexture icon in icons)
        {
            icon.mainTexture = tex;
        }
    }
}
