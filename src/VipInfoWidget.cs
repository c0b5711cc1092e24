/*
 * Pages through VIP levels and shows the privileges of the level on the current page. _curPage and
 * Global.VipInfoVipLevel are always set together, and updateShow reads the global to pick the
 * VipData to format. init runs on every enable and starts at the player's VIP level, or at 1 when
 * that level is 0. It then sets the previous and next buttons for the edges. The click handlers
 * step one level within 1 to maxLevel, and the reward button stays hidden.
 */
using UnityEngine;


public class VipInfoWidget : MonoBehaviour
{
    public static VipInfoWidget instance;

    public GameObject btnPrev;

    public GameObject btnNext;

    public UILabel vipLevelLabel;//VIP等级

    public UILabel privilegeLabel;//特权

    public GameObject btnVipReward;

    public GameObject vipGiftInfo;

    private UILabel BtnVipDes;

    /// <summary>
    /// 最大vip等级，10
    /// </summary>
    private int maxLevel = 10;

    /// <summary>
    /// 当前vip等级
    /// </summary>
    private int _curPage = 1;

    void Awake()
    {
        instance = this;
        //找到最大VIP等级
        maxLevel = Singleton<DataManager>.instance.MaxVipLevel();

        // The reward button must have a child named Label.
        BtnVipDes = btnVipReward.transform.Find("Label").GetComponent<UILabel>();

        UIEventListener.Get(btnVipReward).onClick = delegate(GameObject go) { showVipGift(true); };
        UIEventListener.Get(btnPrev).onClick = delegate(GameObject go) { _clkShowPrevLevel(); };
        UIEventListener.Get(btnNext).onClick = delegate(GameObject go) { _clkShowNextLevel(); };

    }

    void OnEnable()
    {
        init();
    }

    public void updateShow()
    {
        vipLevelLabel.text = LanguageMgr.getValue(150140) + Global.VipInfoVipLevel.ToString();

        VipData data = Singleton<DataManager>.instance.getVip(Global.VipInfoVipLevel);

        // An unknown level stops after the level label is written, which leaves the previous
        // page's privilege text in place.
        if (data == null)
        {
            return;
        }

        // vipPrivilage is used as the format string, with five values: the level, the sign-in
        // bonus divided by 100 plus a localized suffix, fish conversion divided by 10000, lottery
        // conversion divided by 1000, and the match bonus. A vipSiginPlus of 150 appears as 1.5.
        privilegeLabel.text = string.Format(data.vipPrivilage, data.vipLevel, (data.vipSiginPlus / 100f) + LanguageMgr.getValue(150068),
            (data.vipFishConversion / 10000f), (data.vipConversionLottery / 1000f), data.vipMatchPlus);

        bool canGet = false;
        //VIP大礼包
        if(Global.vipList.ContainsKey(Global.VipInfoVipLevel))
        {
            //判断是否领取，
            canGet = Global.vipList[Global.VipInfoVipLevel] == 0 ? true : false;
        }
        else
        {
            canGet = false;
        }
        canGet = false;

        showVipRewardButton(Global.VipInfoVipLevel, canGet);
    }

    #region private function

    private void _clkShowPrevLevel()
    {
        // On page 1 the click only redraws. Stepping down to 1 hides the previous button, and any
        // step down shows next again.
        if (_curPage > 1)
        {
            _curPage--;
            Global.VipInfoVipLevel = _curPage;
            if (_curPage == 1)
            {
                btnPrev.SetActive(false);
            }
            if (!btnNext.activeInHierarchy)
            {
                btnNext.SetActive(true);
            }
        }
        updateShow();
    }


    private void _clkShowNextLevel()
    {
        // On the last page the click only redraws. With maxLevel 10, stepping from 9 to 10 hides
        // next and makes sure previous is shown.
        if (_curPage < maxLevel)
        {
            _curPage++;
            Global.VipInfoVipLevel = _curPage;
            if (_curPage == maxLevel)
            {
                btnNext.SetActive(false);
            }
            if (!btnPrev.activeInHierarchy)
            {
                btnPrev.SetActive(true);
            }
        }
        updateShow();
    }

    private void init()
    {
        // A vip above maxLevel is used as it is. In that case none of the edge checks below match,
        // and the buttons keep their earlier state.
        if (Global.userInfo.vip != 0)
        {
            _curPage = (int)Global.userInfo.vip;
            Global.VipInfoVipLevel = (int)Global.userInfo.vip;
        }
        else
        {
            _curPage = 1;
            Global.VipInfoVipLevel = 1;
        }
        // Middle pages show both buttons, maxLevel shows only previous, and 1 shows only next. If
        // maxLevel is 1, both later checks match, and the result is next shown and previous
        // hidden.
        if (1 < _curPage && _curPage < maxLevel)
        {
            btnNext.SetActive(true);
            btnPrev.SetActive(true);
        }
        if (_curPage == maxLevel)
        {
            btnNext.SetActive(false);
            if (!btnPrev.activeInHierarchy)
            {
                btnPrev.SetActive(true);
            }
        }
        if (_curPage == 1)
        {
            btnPrev.SetActive(false);
            if (!btnNext.activeInHierarchy)
            {
                btnNext.SetActive(true);
            }
        }
        updateShow();
    }

    #region 显示可领取VIP礼包

    /// <summary>
    /// 显示可领取VIP礼包
    /// </summary>
    public void showVipRewardButton(int vipLevel = 1, bool isShow = false)
    {
        //vip礼包功能去掉.
        btnVipReward.SetActive(false);
    }
    /// <summary>
    /// 显示Vip大礼包描述
    /// </summary>
    private void showVipGift(bool isShow)
    {
        // Toggles the gift description. It is wired to the reward button, which
        // showVipRewardButton keeps hidden.
        vipGiftInfo.SetActive(isShow);
    }

    #endregion
    #endregion
}
