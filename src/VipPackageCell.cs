/*
 * One row of the VIP package list. setDataInfo stores a DiscountGift and redraws the remaining
 * count, the reward icon and amounts, and the buy button. Pressing buy raises the
 * vipPackagePayment event with the stored gift rather than buying directly.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using FishStructs;

public class VipPackageCell : MonoBehaviour
{
    private UILabel countLabel;
    private UISprite packageSprite;
    private UILabel packageLabel;
    private UISprite addtionSprite;
    private UILabel addtionLabel;

    private GameObject btnPayment;

    private FishStructs.DiscountGift dataInfo;


    /// <summary>
    /// Maps reward type codes, the part before ':' in the gift's reward string, to icon sprite
    /// names.
    /// </summary>
    private Dictionary<string, string> spriteNameDic = new Dictionary<string, string>()
    { 
        { "1", "Icon_Diamonds" }, 
        { "2", "Icon_Gold" }, 
        { "3", "Icon_Lottery" }
    };


    public void setDataInfo(DiscountGift dataInfo)
    {
        this.dataInfo = dataInfo;

        updateVipPackageCell();
    }


    void Awake()
    {
        // A default gift keeps payAction from sending null before setDataInfo is called.
        dataInfo = new DiscountGift();
        countLabel = transform.Find("CountLabel").GetComponent<UILabel>();
        packageSprite = transform.Find("Background/Package").GetComponent<UISprite>();
        packageLabel = transform.Find("Background/Package/Label").GetComponent<UILabel>();
        addtionSprite = transform.Find("Background/Addtion").GetComponent<UISprite>();
        addtionLabel = transform.Find("Background/Addtion/Label").GetComponent<UILabel>();
        btnPayment = transform.Find("Background/BtnBuy").gameObject;
        UIEventListener.Get(btnPayment).onClick = (GameObject go) =>
        {
            payAction();
        };
    }


    void OnEnable()
    {
        
    }


    private void updateVipPackageCell()
    {
        countLabel.text = LanguageMgr.getValue(150074) + dataInfo.num + LanguageMgr.getValue(130189);

        // reward is read as "type:amount". For example, "2:1500" with addreward 500 shows the gold
        // icon, 1000 as the base amount and 500 as the bonus. Any other shape leaves the icons and
        // base label unchanged, and an unknown type code or a non-numeric amount throws.
        string[] strarray = dataInfo.reward.Split(':');
        string strSpriteType = string.Empty;
        string strPackage = string.Empty;
        if (strarray.Length == 2)
        {
            strSpriteType = strarray[0];
            strPackage = strarray[1];
            packageSprite.spriteName = spriteNameDic[strSpriteType];
            addtionSprite.spriteName = spriteNameDic[strSpriteType];
            packageLabel.text = (double.Parse(strPackage) - dataInfo.addreward).ToString();
        }
        
        addtionLabel.text = dataInfo.addreward.ToString();
        // With stock left, the collider is on and the price is shown scaled by 0.01 (price 500
        // shows $5). At zero or below, the collider is off, so the cell cannot raise a purchase.
        if (dataInfo.num > 0)
        {
            btnPayment.GetComponent<Collider>().enabled = true;
            btnPayment.transform.Find("Btn1").gameObject.SetActive(true);
            btnPayment.transform.Find("Btn2").gameObject.SetActive(false);
            UILabel priceLabel = btnPayment.transform.Find("Btn1/Label").GetComponent<UILabel>();
            
            priceLabel.text = "$" + (dataInfo.price * 0.01) + LanguageMgr.getValue(150077);
        }
        else
        {
            btnPayment.GetComponent<Collider>().enabled = false;
            btnPayment.transform.Find("Btn1").gameObject.SetActive(false);
            btnPayment.transform.Find("Btn2").gameObject.SetActive(true);
            UILabel btnLabel = btnPayment.transform.Find("Btn2/Label").GetComponent<UILabel>();

            btnLabel.text = LanguageMgr.getValue(150076);
        }
    }

    private void payAction()
    {
        EventSystem.sendEvent((int)EventType.LocalEvent.vipPackagePayment, dataInfo);
    }
}
