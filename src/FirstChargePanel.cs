/*
 * Shows the first-recharge offer. Opening the window reads the first entry of HallManager's
 * recharge list, then updateUI takes the DataManager recharge entry of type 99 for its price and
 * bonus gifts and fills the two gift slots. Confirming the recharge prompt passes that price to
 * RechargeManager and hands over the chosen RechargeData. Show also switches the hall sub-state on
 * both open and close.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FirstChargePanel : MonoBehaviour
{
    public static FirstChargePanel instance;

    private GameObject window;
    private GameObject closeButton;
    private GameObject btnRecharge;
    private GameObject item1;
    private GameObject item2;

    /// <summary>
    /// Stored by updateUI and reused by downIcon. The entry lookup itself goes by type, not by this
    /// id.
    /// </summary>
    private uint itemID = 0;
    private int price = 0;

    private RechargeData _rechargeData;


    void Awake()
    {
        instance = this;

        window = transform.Find("Window").gameObject;
        closeButton = transform.Find("Window/BtnClose").gameObject;
        btnRecharge = transform.Find("Window/BtnComfirm").gameObject;
        item1 = transform.Find("Window/Item1").gameObject;
        item2 = transform.Find("Window/Item2").gameObject;

        //绑定关闭窗口事件
        UIEventListener.Get(closeButton).onClick = delegate(GameObject go)
        {
            this.Show(false);
        };
        UIEventListener.Get(btnRecharge).onClick = delegate(GameObject go)
        {
            this.clkRecharge();
        };
    }

    public void Show(bool bShow)
    {
        // Visibility goes through the window's ShowAnimation rather than SetActive.
        window.GetComponent<ShowAnimation>().Show(bShow);
        if (!bShow)
        {
            MainApp.Instance.SetHallSubState(HallSubState.HSS_Main);
            HallController.Instance.ChangeWindow(HallSunWin.Hall); 
        }
        else
        {   if ( Singleton<HallManager>.instance.rechargeList.Count > 0 )
            {
                itemID = Singleton<HallManager>.instance.rechargeList[0].recharge_id;
                updateUI(itemID);
            }
            MainApp.Instance.SetHallSubState(HallSubState.FIRST_RECHARGE);
        }
    }

    public void updateUI(uint itemID)
    {
        this.itemID = itemID;
        List<RechargeData> rechargeList = Singleton<DataManager>.instance.rechargeList;
        int count = rechargeList.Count;
        for (int i = 0; i < count; i++)
        {
            // Only type 99 entries are used. If several exist, the last one sets price and
            // _rechargeData.
            if (rechargeList[i].type != 99) continue;
            price = rechargeList[i].price;
            _rechargeData = rechargeList[i];
            
            // An extraGift of "0" means no bonus, and the slots keep their previous content.
            if (rechargeList[i].extraGift != "0")
            {

                // The format is "type:amount;type:amount", and only the first two segments are
                // read. For example, "2:5000;3:20" gives slot one the gold3 sprite with
                // setNumberFormat(5000), and slot two the type 3 sprite with setNumberFormat(20).
                string[] gift = rechargeList[i].extraGift.Split(';');

                UISprite picSprite1 = item1.transform.Find("ItemSprite").GetComponent<UISprite>();
                UILabel nameLabel1 = item1.transform.Find("ItemNameLabel").GetComponent<UILabel>();

                string[] itemKey1 = gift[0].Split(':');
                int itemTypeID1 = int.Parse(itemKey1[0]);
                string itemValue1 = HallWindow.setNumberFormat(int.Parse(itemKey1[1]));

                // Types outside 1 to 4 leave the sprite and name unchanged, but the value label is
                // still set.
                if (itemTypeID1 == 1)
                {
                    picSprite1.spriteName = "趣玩币";
                    nameLabel1.text = LanguageMgr.getValue(130046);
                }
                else if (itemTypeID1 == 2)
                {
                    picSprite1.spriteName = "gold3";
                    nameLabel1.text = LanguageMgr.getValue(130044);
                }
                else if (itemTypeID1 == 3)
                {
                    picSprite1.spriteName = "奖券";
                    nameLabel1.text = LanguageMgr.getValue(130045);
                }
                else if (itemTypeID1 == 4)
                {
                    picSprite1.spriteName = "huafeika";
                    nameLabel1.text = LanguageMgr.getValue(130149);
                }
                item1.transform.Find("ItemValueLabel").GetComponent<UILabel>().text = itemValue1;

                UISprite picSprite2 = item2.transform.Find("ItemSprite").GetComponent<UISprite>();
                UILabel nameLabel2 = item2.transform.Find("ItemNameLabel").GetComponent<UILabel>();

                string[] itemKey2 = gift[1].Split(':');
                int itemTypeID2 = int.Parse(itemKey2[0]);
                string itemValue2 = HallWindow.setNumberFormat(int.Parse(itemKey2[1]));

                if (itemTypeID2 == 1)
                {
                    picSprite2.spriteName = "趣玩币";
                    nameLabel2.text = LanguageMgr.getValue(130046);
                }
                else if (itemTypeID2 == 2)
                {
                    picSprite2.spriteName = "gold3";
                    nameLabel2.text = LanguageMgr.getValue(130044);
                }
                else if (itemTypeID2 == 3)
                {
                    picSprite2.spriteName = "ticket";
                    nameLabel2.text = LanguageMgr.getValue(130045);
                }
                else if (itemTypeID2 == 4)
                {
                    picSprite2.spriteName = "huafeika";
                    nameLabel2.text = LanguageMgr.getValue(130149);
                }
                item2.transform.Find("ItemValueLabel").GetComponent<UILabel>().text = itemValue2;
            }
        }
    } 
    
    

    /// <summary>
    /// After the texture download finishes, the slots are redrawn for the stored itemID.
    /// </summary>
    private IEnumerator downIcon(string url)
    {
        yield return StartCoroutine(Singleton<AssetManager>.instance.downloadTexture(url, null));

        this.updateUI(itemID);
    }

    void clkRecharge()
    {
        // The recharge request goes out only when the player accepts this prompt, through confirm.
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130150), 2, confirm, false);
    }


    void confirm()
    {
        // price comes from the type-99 entry and stays 0 if updateUI never found one.
        RechargeManager.Instance.reqRechargeCheck(price);
        RechargeManager.Instance.rechargeData = _rechargeData;
    }
}
