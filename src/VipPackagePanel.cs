/*
 * Hall window listing the VIP discount gifts above a VIP progress bar. show opens it only when the
 * VIP_PACKAGE flag is on, then rebuilds the list from DataVipPackage.dataList and the progress
 * from getVipProgressInfo. Closing it, or a switched-off flag, returns the hall to its main
 * window. The VIP button jumps to the recharge window.
 */
using UnityEngine;
using FishStructs;

public class VipPackagePanel : MonoBehaviour
{
    public static VipPackagePanel instance;
    public GameObject vipPackageCell;

    private GameObject window;
    private GameObject btnClose;
    private GameObject btnVip;
    private UILabel vipLevellabel;
    private UILabel remindLabel;
    private UIScrollView scrollView;
    private bool isFirstTime;
    private DataVipPackage dataVipPackage;

    void Awake()
    {
        instance = this;
        window = transform.Find("Window").gameObject;
        btnClose = this.transform.Find("Window/Background/TopBackground/window/BtnClose").gameObject;
        btnVip = this.transform.Find("Window/Background/TopBackground/window/BtnVip").gameObject;
        UIEventListener.Get(btnClose).onClick = (go) =>
        {
            show(false);
        };
        UIEventListener.Get(btnVip).onClick = (go) =>
        {
            showVipPanel();
        };

        vipLevellabel = this.transform.Find("Window/Background/TopBackground/window/VipLevel/Label").GetComponent<UILabel>();
        remindLabel = this.transform.Find("Window/Background/TopBackground/window/RemindLabel").GetComponent<UILabel>();
        scrollView = this.transform.Find("Window/Background/BottomBackground/ScrollView").GetComponent<UIScrollView>();
        dataVipPackage = DataCenter.getModule<DataVipPackage>();

        EventSystem.register((int)Global.GameEvent.LOGIN, onLogin);
    }

    void onLogin(int id,object parm)
    {
        isFirstTime = true;   
    }

    /// <summary>
    /// 更新vip礼包界面
    /// </summary>
    public void updateVipPackagePanel()
    {
        setVipInfo();
        // Old cells are destroyed before new ones are added. Unity defers Destroy to the end of
        // the frame, so removing children while iterating the transform does not disturb the loop.
        foreach (Transform go in scrollView.transform)
        {
            Destroy(go.gameObject);
        }
        // startX is used as the vertical start: cell n sits at y = -60 - 518*n, so the third cell
        // (index 2) sits at -1096.
        float startX = -60;
        float startY = 518;
        foreach (FishStructs.DiscountGift gift in dataVipPackage.dataList)
        {
            int index = dataVipPackage.dataList.IndexOf(gift);

            GameObject cell = NGUITools.AddChild(scrollView.gameObject, vipPackageCell);
            cell.transform.localPosition = new Vector3(0f, startX - (startY * index), 0f);
            cell.name = "ActivityDataCell" + index;

            VipPackageCell itemCell = cell.GetComponent<VipPackageCell>();
            itemCell.setDataInfo(gift);
        }
    }

    /// <summary>
    /// 设置vip信息
    /// </summary>
    private void setVipInfo()
    {
        // value feeds the bar directly, so a ratio above 1 from getVipProgressInfo is passed to
        // the bar unchanged.
        VipInfo vipInfo = dataVipPackage.getVipProgressInfo();
        UIProgressBar vipProgress = this.transform.Find("Window/Background/TopBackground/window/ProgressBar").GetComponent<UIProgressBar>();
        vipProgress.value = vipInfo.value;
        UILabel vipLabel = vipProgress.transform.Find("Label").GetComponent<UILabel>();
        vipLabel.text = vipInfo.text;

        vipLevellabel.text = Global.userInfo.vip.ToString();
        remindLabel.text = vipInfo.content;
    }

    /// <summary>
    /// Unlike show(false), hide only deactivates the window and leaves the hall state and current
    /// window unchanged.
    /// </summary>
    public void hide()
    {
        if (window != null)
            window.SetActive(false);
    }

    public void show(bool bShow)
    {
        // A false flag turns a show request into the closing branch.
        bShow = bShow && FlagManager.instance.SwitchFlag(FlagManager.flagStatus.VIP_PACKAGE);
        window.SetActive(bShow);
        if (bShow)
        {
                HallController.Instance.ChangeWindow(HallSunWin.VipPackage);
                scrollView.ResetPosition();
                updateVipPackagePanel();
        }
        else
        {
            MainApp.Instance.SetHallSubState(0);
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }
    }
    public void showVipPanel()
    {
        HallController.Instance.ChangeWindow(HallSunWin.Recharge);
    }
}
