/*
 * Routes VIP package events between the data module, the panel and recharge. show requests the
 * gift list. Its response opens VipPackagePanel and requests the shop list, and a buy confirmation
 * requests the list again so the panel refreshes. A cell's payment event opens a confirm dialog
 * whose callback starts the recharge check.
 */
using FishStructs;
using UnityEngine;

public class VipPackageManager : Singleton<VipPackageManager>
{
    DataVipPackage dataVipPackage;

    /// <summary>
    /// Holds the last clicked gift because the confirm callback takes no arguments; a newer click
    /// before confirming replaces it.
    /// </summary>
    DiscountGift dataInfo;

    protected override void init()
    {
        dataVipPackage = DataCenter.getModule<DataVipPackage>();

        EventSystem.register((int)EventType.LocalEvent.vipPackagePayment, onVipPackagePayment);
        EventSystem.register((int)EventType.LocalEvent.vipPackageInfoResponse, onRecVipPackageInfoResponse);
        EventSystem.register((int)EventType.LocalEvent.BuyRetDiscountGiftResponse, onRecBuyRetDiscountGiftRespone);
    }

    public void show()
    {
        //请求vip礼包信息
        dataVipPackage.reqVipPackageInfoRequest();
    }

    /// <summary>
    /// 响应vip礼包信息响应
    /// </summary>
    /// <param name="id"></param>
    /// <param name="parm"></param>
    void onRecVipPackageInfoResponse(int id, object parm)
    {
        VipPackagePanel.instance.show(true);
        ShopManager.instance.reqShopList(ShopListRequestType.VipPackage);
    }

    void onRecVipPackagePaymentResultResponse(int id, object parm)
    {
    }

    /// <summary>
    /// 购买礼包返回数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="parm"></param>
    void onRecBuyRetDiscountGiftRespone(int id, object parm)
    {
        dataVipPackage.reqVipPackageInfoRequest();
    }

    void onVipPackagePayment(int id, object parm)
    {
        dataInfo = (DiscountGift)parm;
        _onItemClick(dataInfo);
    }

    private void _onItemClick(DiscountGift dataInfo)
    {
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130148), 2, _buyItem);
    }

    private void _buyItem()
    {
        // The price is narrowed to int for RechargeItem.
        RechargeManager.Instance.reqRechargeCheckEx(new RechargeItem(
        dataInfo.recharge_id, (int)dataInfo.price, ShoppingType.vip_package, true));
    }
}
