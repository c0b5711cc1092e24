/*
 * Shows the player's VIP level and progress toward the next level in the recharge window. It has a
 * close button and a button that opens the shop. Show refreshes these values every time, before it
 * plays the window animation and switches the hall sub-state.
 */
using UnityEngine;

public class RechargePanel : MonoBehaviour
{
    private GameObject gobjWindow;

    private GameObject _closeButton;

    public GameObject btnVip;

    public UILabel vipLevelLabel;
    public UILabel nextLevelLabel;
    public UISlider slider;

    public GameObject des;

    private int _curLevel;

    private int _totalRecharge;

    private int _requireMoney;

    private static RechargePanel _instance;

    public static RechargePanel Instance
    {
        get { return _instance; }
    }

    void Awake()
    {
        _instance = this;
        _closeButton = transform.Find("Window/BtnClose").gameObject;
        gobjWindow = transform.Find("Window").gameObject;
        UIEventListener.Get(_closeButton).onClick = delegate(GameObject go) { _clkClose(); };
        UIEventListener.Get(btnVip).onClick = delegate(GameObject go) { _clkRecharge(); };
    }

    /// <summary>
    /// Reads _requireMoney, which setSlider sets, so setSlider has to run first. At the top level
    /// that value is not recomputed.
    /// </summary>
    private void setVipLevelLabel()
    {
        // At the top level the target shown is the current level; otherwise it is the next level.
        // The amount is multiplied by 0.01, so 1500 prints as 15.
        if (Global.userInfo.vip == Singleton<DataManager>.instance.MaxVipLevel())
        {
            //最高VIP
            nextLevelLabel.text = string.Format(LanguageMgr.getValue(140882), (_requireMoney * 0.01), Global.userInfo.vip);
        }
        else
        {
            //vip+1, 应该就是目标vip等级
            nextLevelLabel.text = string.Format(LanguageMgr.getValue(140882), (_requireMoney * 0.01), (Global.userInfo.vip+1));
        }

        vipLevelLabel.text = Global.userInfo.vip.ToString();
    }

    private void setSlider()
    {
        if (Global.userInfo.vip == Singleton<DataManager>.instance.MaxVipLevel())
        {
            //对于最高级别的vip
            slider.value = 1.0f;
        }
        else
        {
        VipData data = new VipData();
        float totalNeedMoney = 0;

        //总共需要多少
        if (Global.userInfo.vip <= 0)
        {
            //vip1
            data = Singleton<DataManager>.instance.getVip(1);
			totalNeedMoney = data.vipExp;
            _requireMoney = data.vipExp - (int)Global.userInfo.total_recharge;
            slider.value = ( totalNeedMoney -  _requireMoney) / totalNeedMoney;
        }
        else if (Global.userInfo.vip >= Singleton<DataManager>.instance.MaxVipLevel())
        {
            data = Singleton<DataManager>.instance.getVip((int)Global.userInfo.vip);
            totalNeedMoney = data.vipExp;
            _requireMoney = 0;
            slider.value = totalNeedMoney / totalNeedMoney;
            des.SetActive(false);
        }
        else
        {
            //当前vip
            VipData data3 = Singleton<DataManager>.instance.getVip((int)Global.userInfo.vip);
            //下一vip
            data = Singleton<DataManager>.instance.getVip((int)Global.userInfo.vip + 1);

            // Between levels, the span is the gap between the current and the next level's vipExp,
            // and the remaining amount is measured against the next level. Current 1000, next 3000
            // and 2000 recharged give span 2000, _requireMoney 1000, and a value of
            // (2000-1000)/2000 = 0.5.
            totalNeedMoney = data.vipExp - data3.vipExp;

            _requireMoney = data.vipExp - (int)Global.userInfo.total_recharge;
            slider.value = (totalNeedMoney - _requireMoney) / totalNeedMoney;
        }
        }
    }

    public void updateShow()
    {
        // The order matters: setSlider computes _requireMoney, and the label then prints it.
        setSlider();
        setVipLevelLabel();
        if (Global.userInfo.vip == Singleton<DataManager>.instance.MaxVipLevel())
        {
            des.SetActive(false);
        }
    }

    #region public function

    public void Show(bool visible)
    {
        updateShow();
        gobjWindow.GetComponent<ShowAnimation>().Show(visible);
        if (visible)
        {
            // Opening also hides the VIP package panel and marks the gem-product sub-state.
            // Closing returns the hall to its main window.
            VipPackagePanel.instance.hide();
            MainApp.Instance.SetHallSubState(HallSubState.Hall_GetGemProduct);
        }
        else
        {
            MainApp.Instance.SetHallSubState(HallSubState.None);
			HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
    }

    #endregion

    #region private function

    private void _clkClose()
    {
        Show(false);
    }

    #region 充值

    private void _clkRecharge()
    {
        // The VIP button leads to the shop window; this panel has no purchase step of its own.
        HallWindow.Instance.ShopWin();
    }

    #endregion

    #endregion
}
