/*
 * Runs the exchange shop window: four ExchangeItemPanel tabs typed 1 to 4, plus a detail pop-up
 * opened from a card click. Show toggles the window and the hall sub-state, clearing every tab on
 * close so each rebuilds on the next open. showItemInfo fills the pop-up and chooses between the
 * quantity chooser (ContainMoney, fed through ExchangeNum's statics) and the item layout
 * (ContainOther). It also requests the description, which arrives by an event handled only while
 * the pop-up is open. Card and pop-up icons go through setGiftIcon, which downloads each url once
 * and gives the texture to every UITexture waiting on it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class ExchangePanel : MonoBehaviour
{
    public static ExchangePanel instance;
    private GameObject closeButton;    
    private GameObject gobjWindow;

    private bool isInitialized = false;
    private ExchangeItemPanel itemPanel1;
    private ExchangeItemPanel itemPanel2;
    private ExchangeItemPanel itemPanel3;
    private ExchangeItemPanel itemPanel4;

    public GameObject itemInfoWin;
    public GameObject ContainMoney;//钻石或金币的
    public GameObject ContainOther;//钻石金币和奖券cd
    public UITexture itemIcon;
    public UILabel itemNameLabel;
    public UILabel itemPriceLabel;
    public UILabel ticketLabel;
    public UILabel itemDesLabel;
    public GameObject btnExchange;
    public GameObject btnExchange_1;
    public GameObject btnBack;

    private GameObject BtnExcDigital;
    public uint itemID = 0;

    private int _itemPrice;
    

    /// <summary>
    /// Keyed by icon url, each entry lists the UITextures waiting for that download. Entries are
    /// not removed; once the texture is cached, setGiftIcon returns before reaching this map.
    /// </summary>
    public Dictionary<string, List<UITexture>> _giftIcon = new Dictionary<string, List<UITexture>>();
    void Awake()
    {
         //设置静态实例ID
        instance = this;
        //取关闭窗口按钮
        closeButton = transform.Find("Window/BtnClose").gameObject;
        gobjWindow = transform.Find("Window").gameObject;
        // The type assigned to each tab selects which shop list it loads.
        itemPanel1 = transform.Find("Window/ItemPanel1").GetComponent<ExchangeItemPanel>();
        itemPanel1.type = 1;
        itemPanel2 = transform.Find("Window/ItemPanel2").GetComponent<ExchangeItemPanel>();
        itemPanel2.type = 2;
        itemPanel3 = transform.Find("Window/ItemPanel3").GetComponent<ExchangeItemPanel>();
        itemPanel3.type = 3;
        itemPanel4 = transform.Find("Window/ItemPanel4").GetComponent<ExchangeItemPanel>();
        itemPanel4.type = 4;

        BtnExcDigital = transform.Find("Window/Toggles/BtnExcDigital").gameObject;

        //绑定关闭窗口事件
        UIEventListener.Get(closeButton).onClick = delegate(GameObject go)
        {
            this.Show(false);
        };

        UIEventListener.Get(btnBack).onClick = delegate(GameObject go)
        {
            closeItemInfo();
        };
        UIEventListener.Get(btnExchange).onClick = delegate(GameObject go)
        {
            clkExchange();
        };
        UIEventListener.Get(btnExchange_1).onClick = delegate(GameObject go)
        {
            clkExchange_1();
        };
    }

    public void Show(bool bShow)
    {
        gobjWindow.SetActive(bShow);
        // Closing returns the hall to its main state and empties all four tabs.
        if(!bShow)
        {
            MainApp.Instance.SetHallSubState(HallSubState.HSS_Main);
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
            clearItemPanel();
        }
        else
        {
            MainApp.Instance.SetHallSubState(HallSubState.EXCHANGE_PANEL);
            refreshUI();
        }
    }

    //下载礼品图标
    private IEnumerator downIcon(string url, List<UITexture> icons)
    {
       // Waits for the download, then looks up the texture by the url's file name, the same key
       // setGiftIcon checks.
       yield return StartCoroutine(Singleton<AssetManager>.instance.downloadTexture(url, null));
        string filename = Path.GetFileName(url);
        Texture2D tex = Singleton<AssetManager>.instance.getTexture(filename);
        // icons is the same list object stored in _giftIcon, so textures added while the download
        // was pending are also set here.
        foreach(UITexture icon in icons)
        {
            icon.mainTexture = tex;
        }
    }

    //设置礼品商城图片
    public void setGiftIcon(string url, UITexture icon)
    {
        if (string.IsNullOrEmpty(url) || icon == null) return ;
        // The cache is keyed by file name. For example, a url ending in /icons/ring.png is looked
        // up as ring.png, and a hit is assigned at once.
        Texture2D tex = Singleton<AssetManager>.instance.getTexture(Path.GetFileName(url));
        if (tex != null)
        {
            icon.mainTexture = tex;
            return;
        }
        // A url already being downloaded just joins its waiting list. Only the first request for a
        // url starts a coroutine.
        if (_giftIcon.ContainsKey(url)) {
            List<UITexture> icons = _giftIcon[url];
            icons.Add(icon);
        } else {
            List<UITexture> icons = new List<UITexture>();
            icons.Add(icon);
            _giftIcon[url] = icons;
            StartCoroutine(downIcon(url, icons));
        }
    }

    
    //显示道具详情
    void onRecvItemDesc(int id, object parm)
    {
        FishStructs.QueryItemDescRespone iteminfo = parm as FishStructs.QueryItemDescRespone;
        // Replies for another item are dropped, as are replies arriving after closeItemInfo reset
        // itemID to 0. A late reply therefore cannot overwrite the current description.
        if(iteminfo==null||iteminfo.itemTypeId!=itemID)
        {
            return;
        }

        itemDesLabel.text = iteminfo.desciption;
    }
    public void showItemInfo(FishStructs.GiftShopInfo itemInfo)
    {
        itemID = itemInfo.itemTypeid;
        _itemPrice = (int)itemInfo.price;
        itemInfoWin.SetActive(true);
        // Registered each time the pop-up opens and unregistered in closeItemInfo.
        EventSystem.register((int)game_events.QUERY_ITEM_DESC, onRecvItemDesc, (int)registerEventID.UI_POPWND);
        DataCenter.getModule<CDataExchange>().reqGetItemDesc(itemID);

        // These two ids use the quantity chooser. 1400001 sets des to 5, 1400002 sets it to 11,
        // and simplePrice takes the undiscounted price.
        if ((itemID == 1400001) || (itemID == 1400002))
        {
            //当前为商城兑换的物品且设置为钻石或金币,保留原有兑换窗口
            setExchangeWindow(false);

            if (itemID == 1400001)
            {
                ExchangeNum.des = 5;
            }
            else
            {
                ExchangeNum.des = 11;
            }

            ExchangeNum.simplePrice = ((int)itemInfo.price);
        }
        else
        {
            //当前为代理物品兑换的物品,启用按道具兑换的窗口
            setExchangeWindow(true);
        }

        // The label shows the discount when it is non-zero, while _itemPrice, sent on exchange,
        // holds the list price.
        if(itemInfo.discount == 0)
        {
            itemPriceLabel.text = itemInfo.price.ToString();
         }
        else
        {
            itemPriceLabel.text = itemInfo.discount.ToString();
         }

        
        // Cleared until the description reply arrives.
        itemDesLabel.text = string.Empty;

        itemNameLabel.text =itemInfo.itemName.TrimEnd();

        // The balance shown is ticket plus stones, which ExchangeNum compares with the needed
        // total.
        ticketLabel.text = (Global.userInfo.ticket + Global.userInfo.stones).ToString() ;

        UITexture itemIcon = this.itemIcon.GetComponent<UITexture>();
        setGiftIcon(itemInfo.pngUrl,itemIcon);
    }

    void clkExchange()
    {
        string action = "D006";//物品兑换操作
        // For example, itemID 1400001 and price 50 give "&withdraw=1400001&sum=50".
        string content ="&withdraw="+itemID+"&sum="+_itemPrice;
        UserOperator.sendOparation(action, content);
        // This button requests reqBuyItemResquest, while clkExchange_1 requests
        // reqBuyObjectItemRequest. Both log the same operation.
        DataCenter.getModule<CDataExchange>().reqBuyItemResquest(itemID);
        closeItemInfo();
    }
    void clkExchange_1()
    {
        string action = "D006";//物品兑换操作
        string content ="&withdraw="+itemID+"&sum="+_itemPrice;
        UserOperator.sendOparation(action, content);
        DataCenter.getModule<CDataExchange>().reqBuyObjectItemRequest(itemID);
        closeItemInfo();
    }

    public void closeItemInfo() 
    {
        EventSystem.unregEvent((int)game_events.QUERY_ITEM_DESC, onRecvItemDesc, (int)registerEventID.UI_POPWND);
        // Resetting itemID to 0 makes onRecvItemDesc drop any reply still in flight.
        itemID = 0; 
        itemInfoWin.SetActive(false);
    }

    void setExchangeWindow(bool isShow)
    {
        // Exactly one of the two layouts is visible at a time.
        ContainOther.SetActive(isShow);
        ContainMoney.SetActive(!isShow);
    }
    public void clearItemPanel()
    {
        isInitialized = false;
        itemPanel1.clear();
        itemPanel2.clear();
        itemPanel3.clear();
        itemPanel4.clear();
    }

    private void refreshUI()
    {
        // The digital exchange toggle is hidden when Global.isShowItem is false. Nothing here
        // shows it again.
        if (Global.isShowItem==false)
            BtnExcDigital.SetActive(false);
    }

}
