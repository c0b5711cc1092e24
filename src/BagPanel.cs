/*
 * Drives the bag window: it lists the player's items and orders from BagManager, and lets the
 * player redeem a phone-class item through a phone number plus verification code, or a goods-class
 * item through a delivery address. Show(true) registers for event 2 and rebuilds the item grid.
 * Each event 2 rebuilds whichever tab is selected, and Show(false) unregisters and returns to the
 * hall. Clicking an item stores its list index in selItem and swaps the item page for the matching
 * form, whose confirm button sends that index with the form data to BagManager. Requesting a code
 * starts a 180-second countdown that Update runs down on the code button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BagPanel : MonoBehaviour
{
    public static BagPanel instance;
    public GameObject prefabItem;
    public GameObject prefabOrder;

    private GameObject goWindow;

    private GameObject btnClose;    
    private UIToggle toggleBag;
    private UIToggle toggleOrder;

    private GameObject gridItem;
    private GameObject gridOrder;

    private GameObject windowItem;
    private GameObject windowPhone;
    private GameObject windowAddress;
    
    private GameObject btnPhoneConfirm;
    private GameObject btnPhoneBack;
    private GameObject btnPhoneIC;
    private GameObject btnAddressConfirm;
    private GameObject btnAddressBack;

    private UIInput inputPhone;
    private UIInput inputIC;
    private UIInput inputAddress;
    private UIInput inputName;
    private UIInput inputAddressPhone;
    private GameObject noItemNotify;
    private GameObject noOrderNotify;

    /// <summary>
    /// _timeLabel is the text on the code button that shows the countdown. _leftTime is the
    /// remaining cooldown in seconds, and Update counts it down only while isCountdown is true.
    /// </summary>
    private UILabel _timeLabel;
    private float _leftTime;
    private bool isCountdown;

    /// <summary>
    /// Index into BagManager.listItem of the last clicked item that has item data. It stays -1
    /// until then, and it is the value both confirm buttons send.
    /// </summary>
    private int selItem = -1;

    /// <summary>
    /// Seconds the code button stays disabled after a code request.
    /// </summary>
    private const float COOL_TIME = 180f;

    private enum ItemPage
    {
        Item,
        Phone,
        Address
    };

    /// <summary>
    /// Caches every widget by its path under this object, so renaming a node in the prefab
    /// hierarchy breaks these lookups. It then wires the buttons. Only the order toggle gets a
    /// change handler; the bag toggle has none.
    /// </summary>
    void Awake()
    {
        instance = this;
        goWindow = transform.Find("Window").gameObject;
        btnClose = transform.Find("Window/BtnClose").gameObject;
        toggleBag = transform.Find("Window/ToggleBag").GetComponent<UIToggle>();
        toggleOrder = transform.Find("Window/ToggleOrder").GetComponent<UIToggle>();
        gridItem = transform.Find("Window/PanelItem/Scroll View/Grid").gameObject;
        gridOrder = transform.Find("Window/PanelOrder/Scroll View/Grid").gameObject;
        windowItem = transform.Find("Window/PanelItem/Scroll View").gameObject;
        windowPhone = transform.Find("Window/PanelItem/WindowPhone").gameObject;
        windowAddress = transform.Find("Window/PanelItem/WindowAddress").gameObject;
        btnPhoneConfirm = transform.Find("Window/PanelItem/WindowPhone/BtnCommit").gameObject;
        btnPhoneBack = transform.Find("Window/PanelItem/WindowPhone/BtnCancel").gameObject;
        btnPhoneIC = transform.Find("Window/PanelItem/WindowPhone/BtnIC").gameObject;
        btnAddressConfirm = transform.Find("Window/PanelItem/WindowAddress/BtnCommit").gameObject;
        btnAddressBack = transform.Find("Window/PanelItem/WindowAddress/BtnCancel").gameObject;
        inputPhone = transform.Find("Window/PanelItem/WindowPhone/Phone").GetComponent<UIInput>();
        inputIC = transform.Find("Window/PanelItem/WindowPhone/IdentifyingCode").GetComponent<UIInput>();
        inputAddress = transform.Find("Window/PanelItem/WindowAddress/Address").GetComponent<UIInput>();
        inputName = transform.Find("Window/PanelItem/WindowAddress/Consignee").GetComponent<UIInput>();
        inputAddressPhone = transform.Find("Window/PanelItem/WindowAddress/Phone").GetComponent<UIInput>();
        _timeLabel = btnPhoneIC.transform.Find("Label").GetComponent<UILabel>();
        noItemNotify = transform.Find("Window/PanelItem/Scroll View/NotifyLabel").gameObject;
        noOrderNotify = transform.Find("Window/PanelOrder/Scroll View/NotifyLabel").gameObject;

        UIEventListener.Get(btnClose).onClick = delegate(GameObject go)
        {
            Show(false);
        };
        UIEventListener.Get(btnPhoneConfirm).onClick = delegate (GameObject go)
        {
            _clkConfirmPhone();
        };
        UIEventListener.Get(btnPhoneBack).onClick = delegate (GameObject go)
        {
            _switchItemPage(ItemPage.Item);
        };
        UIEventListener.Get(btnPhoneIC).onClick = delegate (GameObject go)
        {
            _clkGetIC();         
        };
        UIEventListener.Get(btnAddressConfirm).onClick = delegate (GameObject go)
        {
            _clkConfirmAddress();
        };
        UIEventListener.Get(btnAddressBack).onClick = delegate (GameObject go)
        {
            _switchItemPage(ItemPage.Item);
        };
        EventDelegate.Add(toggleOrder.onChange, new EventDelegate.Callback(_clkToggle));
    }

    /// <summary>
    /// Ticks the code cooldown. With _leftTime at 180 and 0.5 s gone it becomes 179.5, and the
    /// label shows 179 because the cast truncates. Once it drops below zero, setButtonEnable
    /// restores the label and the button.
    /// </summary>
    void Update()
    {
        if (isCountdown)
        {
            _leftTime -= Time.deltaTime;
            if (_leftTime < 0)
            {
                setButtonEnable();
            }
            else
            {
                _timeLabel.text = ((int)_leftTime).ToString();
            }
        }
    }

    /// <summary>
    /// The order tab toggle is shown only when Global.isShowItem is true.
    /// </summary>
    void refreshUi()
    {
        toggleOrder.gameObject.SetActive(Global.isShowItem);
    }

    /// <summary>
    /// Disabling the collider stops NGUI from delivering clicks to the code button until
    /// setButtonEnable turns it back on.
    /// </summary>
    public void setTimeCountdown()
    {
        btnPhoneIC.GetComponent<Collider>().enabled = false;
        _leftTime = COOL_TIME;
        this.isCountdown = true;
    }

    /// <summary>
    /// Ends any countdown and puts the button back in its clickable state with the localized
    /// caption.
    /// </summary>
    public void setButtonEnable()
    {
        _leftTime = 0;
        isCountdown = false;
        _timeLabel.text = LanguageMgr.getValue(130007);
        btnPhoneIC.GetComponent<Collider>().enabled = true;
    }

    /// <summary>
    /// ShowAnimation.Show(true) activates goWindow at once, so the isShow check inside _refreshItem
    /// passes when it runs below. The bag toggle is forced on so the item tab is the one shown.
    /// Hiding removes the event 2 handler before handing control back to the hall, so refreshes
    /// stop while the window is closed.
    /// </summary>
    public void Show(bool bShow)
    {
        goWindow.GetComponent<ShowAnimation>().Show(bShow);
        if (bShow == false)
        {
            EventSystem.unregEvent(2, onFresh, 2);
            MainApp.Instance.SetHallSubState(0);
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
        else
        {
            EventSystem.register(2, onFresh, 2);
            MessagePromt.instance.showMsgPromt(MsgPromtType.Chat, false);
            toggleBag.value = true;
            _refreshItem();
            MainApp.Instance.SetHallSubState(15);
            refreshUi();
        }
    }

    public bool isShow()
    {
        return goWindow.activeInHierarchy;
    }

    /// <summary>
    /// Handler for event 2: it rebuilds the order list if that tab is selected, and otherwise the
    /// item list.
    /// </summary>
    void onFresh(int id, object param)
    {
        if (toggleOrder.value)
        {
            refreshOrder();
        }
        else
        {
            _refreshItem();
        }
    }

    /// <summary>
    /// Does nothing while the window is inactive. Otherwise it returns to the item page, destroys
    /// the old rows and builds one row per BagManager.listItem entry. Missing icon textures are
    /// gathered by resource path and downloaded afterwards.
    /// </summary>
    void _refreshItem()
    {
        if (!isShow())
        {
            return;
        }
        _switchItemPage(ItemPage.Item);
        foreach (Transform trans in gridItem.transform)
        {
            GameObject.Destroy(trans.gameObject);
        }
        Dictionary<string, List<UITexture>> map = new Dictionary<string, List<UITexture>>();
        int count = Singleton<BagManager>.instance.listItem.Count;
        if (count == 0)
        {
           noItemNotify.SetActive(true);
        }
        else
        {
            noItemNotify.SetActive(false);
        }
        for (int i = 0; i < count; ++i)
        {
            //背包物品item
            GameObject item = NGUITools.AddChild(gridItem, prefabItem);
            // A two-digit suffix, such as "03" for index 3, keeps the names in list order when
            // compared as text, for indexes below 100.
            item.name = item.name + i.ToString().PadLeft(2, '0');
            UITexture icon = item.transform.FindChild("Icon").GetComponent<UITexture>();
            UILabel textName = item.transform.FindChild("Name").GetComponent<UILabel>();
            UILabel textCount = item.transform.FindChild("Count").GetComponent<UILabel>();
            FishStructs.PkgInfo itemData = Singleton<BagManager>.instance.listItem[i];
            ItemData info = DataCenter.getModule<CDataExchange>().getItemData(itemData.item_typeid);
            // Without cached item data the row keeps the prefab's name, count and icon and gets no
            // click handler; getItemDatInfo is called with the type id instead.
            if(info == null)
                DataCenter.getModule<CDataExchange>().getItemDatInfo(itemData.item_typeid);
            else
            {
                textName.text = info.name;
                textCount.text = itemData.num.ToString();
                // The count label is hidden for a stack of one.
                textCount.gameObject.SetActive(itemData.num > 1);
                if (info.itemClass == (int)ItemClass.Phone || info.itemClass == (int)ItemClass.Goods)
                {                 
                    // Textures are cached under the file name of resID, so a path like
                    // icons/gem.png is looked up as gem.png.
                    string filename = System.IO.Path.GetFileName(info.resID);
                    Texture2D tex = Singleton<AssetManager>.instance.getTexture(filename);
                    if (tex != null)
                    {
                        icon.mainTexture = tex;
                    }
                    else
                    {
                        // Rows that share a resource path are grouped, so each missing texture is
                        // downloaded once by a single coroutine per path.
                        if (!map.ContainsKey(info.resID))
                        {
                            map.Add(info.resID, new List<UITexture>());
                        }
                        map[info.resID].Add(icon);
                    }
                }
                // Copying i gives each click handler its own index. The for-loop variable is
                // shared by all closures and would read as count by the time a row is clicked.
                int index = i;
                UIEventListener.Get(item).onClick = delegate(GameObject go)
                {
                    _clkItem(index);
                };
            }
        }
        gridItem.GetComponent<UIGrid>().repositionNow = true;

        foreach (KeyValuePair<string, List<UITexture>> pair in map)
        {
            StartCoroutine(downloadIcon(pair.Key, pair.Value));
        }
    }

    /// <summary>
    /// Waits for AssetManager to finish downloading url, then reads the texture back from the cache
    /// by file name and assigns it to every icon in the group.
    /// </summary>
    private IEnumerator downloadIcon(string url, List<UITexture> icons)
    {
        yield return StartCoroutine(Singleton<AssetManager>.instance.downloadTexture(url));
        string filename = System.IO.Path.GetFileName(url);
        Texture2D tex = Singleton<AssetManager>.instance.getTexture(filename);
        foreach (UITexture icon in icons)
        {
            icon.mainTexture = tex;
        }
    }

    /// <summary>
    /// Rebuilds the item grid too, then selects the order tab and fills it from
    /// BagManager.listOrder. Each order's item_name holds an item type id as text, and uint.Parse
    /// throws if it is not numeric. When no name is known yet, the raw id is shown and item data is
    /// requested.
    /// </summary>
    public void refreshOrder()
    {
        _refreshItem();
        //切换到item页面
        _switchItemPage(ItemPage.Item);
        toggleOrder.value = true;
        foreach (Transform trans in gridOrder.transform)
        {
            GameObject.Destroy(trans.gameObject);
        }
        int count = Singleton<BagManager>.instance.listOrder.Count;
        if(count == 0)
        {
            noOrderNotify.SetActive(true);
        }
        else
        {
            noOrderNotify.SetActive(false);
        }
        for (int i = 0; i < count; ++i)
        {
            GameObject item = NGUITools.AddChild(gridOrder, prefabOrder);
            item.name = item.name + i.ToString().PadLeft(2, '0');
            UILabel textName = item.transform.FindChild("Name").GetComponent<UILabel>();
            UILabel textTime = item.transform.FindChild("Time").GetComponent<UILabel>();
            UILabel textStatus = item.transform.FindChild("Status").GetComponent<UILabel>();
            UILabel textOrder = item.transform.FindChild("Order").GetComponent<UILabel>();
            FishStructs.OrderInfo orderInfo = Singleton<BagManager>.instance.listOrder[i];
            string t = DataCenter.getModule<CDataExchange>().getItemName(uint.Parse(orderInfo.item_name));
            if (!string.IsNullOrEmpty(t))
            {
                textName.text = t;
            }else
            {
                DataCenter.getModule<CDataExchange>().getItemDatInfo(uint.Parse(orderInfo.item_name));
                textName.text = orderInfo.item_name;
            }
            textTime.text = orderInfo.order_time;
            _setOrderStatus(textStatus, orderInfo.status);
            textOrder.text = orderInfo.order_id.ToString();
        }
        // Running the layout 0.1 s later means the rows destroyed above, which Unity removes only
        // at the end of the frame, are no longer children when the grid arranges them.
        Invoke("repositionOrderGrid", 0.1f);
    }

    private void repositionOrderGrid()
    {
        gridOrder.GetComponent<UIGrid>().repositionNow = true;
    }

    /// <summary>
    /// Maps status "0", "1" and "2" to localized texts; any other value leaves the label as it was.
    /// </summary>
    void _setOrderStatus(UILabel label, string status)
    {
        switch (status)
        {
            case "0" : //审核中
                label.text = LanguageMgr.getValue(130385);
                break;
            case "1" : //已发货
                label.text = LanguageMgr.getValue(130386);
                break;
            case "2" : //订单完成
                label.text = LanguageMgr.getValue(130387);
                break;
            default :
                break;
        }
    }

    /// <summary>
    /// All three pages are hidden first, so exactly one is visible afterwards.
    /// </summary>
    void _switchItemPage(ItemPage page)
    {
        windowItem.SetActive(false);
        windowPhone.SetActive(false);
        windowAddress.SetActive(false);
        if(page == ItemPage.Item)
        {
            windowItem.SetActive(true);
        }else if(page == ItemPage.Phone)
        {
            windowPhone.SetActive(true);
        }else if(page == ItemPage.Address)
        {
            windowAddress.SetActive(true);
        }
    }

    /// <summary>
    /// The index must be valid for listItem, and item data must already be loaded; only then is the
    /// selection stored. Phone items open the phone form, goods items open the address form, and
    /// any other class just records the selection.
    /// </summary>
    void _clkItem(int index)
    {
        FishStructs.PkgInfo pkg = Singleton<BagManager>.instance.listItem[index];
        if (pkg == null)
        {
            return;
        }
        ItemData itemData = DataCenter.getModule<CDataExchange>().getItemData(pkg.item_typeid);
        if (itemData == null)
        {
            return;
        }
        selItem = index;
        if(itemData.itemClass == (int)ItemClass.Phone)
        {
            _switchItemPage(ItemPage.Phone);
        }else if(itemData.itemClass == (int)ItemClass.Goods)
        {
            _switchItemPage(ItemPage.Address);
        }        
    }

    /// <summary>
    /// The countdown starts before the request goes out, so the button locks whatever number was
    /// typed. The phone number is not checked here.
    /// </summary>
    void _clkGetIC()
    {
        string phone = inputPhone.value;
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130101), 1, null, false);
        this.setTimeCountdown();
        Singleton<BagManager>.instance.reqIC(phone);
    }

    /// <summary>
    /// The code must be non-empty and parse as an unsigned integer, so "0042" is sent as 42, while
    /// "abc" or "-5" show a message and send nothing. The phone number is taken as typed.
    /// </summary>
    void _clkConfirmPhone()
    {
        string phone = inputPhone.value;
        uint code = 0;
        if (inputIC.value.Length == 0 || !uint.TryParse(inputIC.value,out code))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130102), 1, null, false);
            return;
        }
        Singleton<BagManager>.instance.reqUsePhoneBill(selItem, phone, code);
    }

    /// <summary>
    /// Address and consignee name are required; the contact phone is sent as typed, even when it is
    /// empty.
    /// </summary>
    void _clkConfirmAddress()
    {
        string phone = inputAddressPhone.value;
        string addr = inputAddress.value;
        if (addr.Length == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130103), 1, null, false);
            return;
        }
        string name = inputName.value;
        if(name.Length == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130104), 1, null, false);
            return;
        }
        Singleton<BagManager>.instance.reqUseGoods(selItem, addr, name, phone);
    }

    /// <summary>
    /// Orders are requested only when the order tab becomes selected; switching back to the bag tab
    /// sends nothing.
    /// </summary>
    void _clkToggle()
    {
        if (toggleOrder.value)
        {
            Singleton<BagManager>.instance.reqOrder();
        }
    }
}
