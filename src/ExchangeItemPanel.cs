/*
 * Fills one tab of the exchange shop with item cards for a single shop type, four to a row, and
 * forwards card clicks to ExchangePanel to open the detail pop-up. The list is built on the first
 * enable and rebuilt whenever a LIST_GIFT_SHOP event arrives while the tab is enabled. clear
 * destroys every card under scrollView and marks the tab unloaded, so the next enable builds it
 * again.
 */
using UnityEngine;

public class ExchangeItemPanel : MonoBehaviour
{
    /// <summary>
    /// Position of the first card in the scroll view's local space. Columns are width + space = 305
    /// apart.
    /// </summary>
    private Vector3 originPos = new Vector3(-635, 60, 0);
    private float width = 300;
    private float space = 5;

    public GameObject itemPrefab;	// 单个道具prefab
    public GameObject scrollView;	// 滚动区域
    public uint itemId;

    /// <summary>
    /// Shop category passed to getShopList. ExchangePanel assigns 1 to 4 to its four tabs.
    /// </summary>
    public int type;

    private void clean()
    {
        
    }
    /// <summary>
    /// Set only after a successful build and reset by clear, so OnEnable rebuilds only when the tab
    /// is empty.
    /// </summary>
    private bool loaded = false;
    public void OnEnable()
    {
        if(!loaded)
        {
            showList();
        }
        // Registered on each enable and paired with unregEvent in OnDisable, so a hidden tab
        // ignores list replies.
        EventSystem.register((int)game_events.LIST_GIFT_SHOP, onRecvList, (int)registerEventID.UI_LIST);
    }
    public void OnDisable()
    {
        EventSystem.unregEvent((int)game_events.LIST_GIFT_SHOP, onRecvList, (int)registerEventID.UI_LIST);
    }
    private void onRecvList(int id, object param)
    {
        // The list reply dismisses the wait window before rebuilding the cards.
        WaitWindow.instance.hide();
        showList();
    }
    public void showList()
    {
        clear();
        FishStructs.GiftShopInfo[] shops = DataCenter.getModule<CDataExchange>().getShopList(type);
        // A missing or empty list returns with loaded still false, so the next enable asks
        // getShopList again.
        if (shops==null||shops.Length==0)
        {
          return;
        }
        int i = 0, j = shops.Length;
        for(;i < j;i ++)
        {
            FishStructs.GiftShopInfo item = (FishStructs.GiftShopInfo)shops[i];
            GameObject obj = showItem(item);
            if(obj == null) continue;
            // Suffixing the index keeps card names distinct under the same parent.
            obj.name = obj.name + i;
            // i % 4 gives the column and i / 4 (integer division) the row, with 408 units per row.
            // For i = 5 that is column 1 and row 1, so x = 305 and y = -408, placing the card at
            // (-330, -348).
            float x = (i % 4) * (width + space);
            float y = -(i / 4) * (400 + 8);
            Vector3 pos = new Vector3(originPos.x + x, originPos.y + y, originPos.z);
            obj.transform.localPosition = pos;
            obj.SetActive(true);

            // Each loop pass declares its own item, so every closure captures the info of its own
            // card.
            UIEventListener.Get(obj).onClick = delegate (GameObject go)
            {
                _onItemClick(item);
            };
        }
        loaded = true;
    }
    
    private GameObject showItem(FishStructs.GiftShopInfo item)
    {
        GameObject itemObj = NGUITools.AddChild(scrollView, this.itemPrefab);

        UITexture itemIcon = itemObj.transform.Find("ItemSprite").GetComponent<UITexture>();
        ExchangePanel.instance.setGiftIcon(item.pngUrl, itemIcon);
        UILabel nameLabel = itemObj.transform.Find("ItemNameLabel").GetComponent<UILabel>();
        nameLabel.text = item.itemName;
        

        GameObject curObj = itemObj.transform.Find("ItemPrice/CurrentPrice").gameObject;
        GameObject ordObj = itemObj.transform.Find("ItemPrice/OriginalPrice").gameObject;
        ordObj.transform.Find("PriceLabel").GetComponent<UILabel>().text = item.price.ToString();
        

        // Currency 1, 2 and 3 pick the diamond, gold or lottery icon. Any other value leaves the
        // prefab's sprite.
        if (item.currency == 1)
        {
            ordObj.GetComponent<UISprite>().spriteName =  "Icon_Diamonds"  ;
        }
        else if (item.currency == 2)
        {
            ordObj.GetComponent<UISprite>().spriteName = "Icon_Gold";
        }
        else if (item.currency == 3)
        {
            ordObj.GetComponent<UISprite>().spriteName = "Icon_Lottery";
        }

        // A discount of 0 means no sale: the current price and the strike line are hidden.
        // Otherwise the discount value is shown as the current price next to the original price.
        if (item.discount == 0)
        {
            curObj.SetActive(false);
            ordObj.transform.Find("RedLine").gameObject.SetActive(false);
        }
        else
        {
            curObj.SetActive(true);
            curObj.transform.Find("PriceLabel").GetComponent<UILabel>().text = item.discount.ToString();
            if (item.currency == 1)
            {
                curObj.GetComponent<UISprite>().spriteName =  "Icon_Diamonds"  ;
            }
            else if (item.currency == 2)
            {
               
                curObj.GetComponent<UISprite>().spriteName = "Icon_Gold";
            }
            else if (item.currency == 3)
            {
                curObj.GetComponent<UISprite>().spriteName = "Icon_Lottery";
            }
        }
        return itemObj;
    }
    
    private void _onItemClick(FishStructs.GiftShopInfo itemInfo)
    {
        // A null info is ignored. Otherwise the type id is remembered and ExchangePanel fills its
        // pop-up.
        if(itemInfo == null) return;

        itemId = itemInfo.itemTypeid;
        ExchangePanel.instance.showItemInfo(itemInfo);

    }

    public void clear()
    {
       
        // Unity defers Destroy to the end of the frame, so the children stay listed while this
        // loop runs.
        foreach (Transform trans in scrollView.transform)
        {
            GameObject.Destroy(trans.gameObject);
        }
        loaded = false;
    }

}
