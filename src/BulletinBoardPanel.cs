/*
 * Shows and hides the in-hall notice board through ShowAnimation. Each time it opens, it fills the
 * text from BulletinManager and sets the hall sub-state to 19. Closing it sets the sub-state to 0
 * and returns to the hall window.
 */
using UnityEngine;

public class BulletinBoardPanel : MonoBehaviour
{
    public static BulletinBoardPanel instance;

    //关闭按钮
    private GameObject _closeButton;

    void Awake()
    {
        //设置静态标签
        instance = this;

        //初始化窗体按钮
        _closeButton = transform.Find("Window/BtnClose").gameObject;

        //添加监听事件
        UIEventListener.Get(_closeButton).onClick = delegate(GameObject go)
        {
            Show(false);
        };
    }

    //是否显示窗体
    public void Show(bool bShow)
    {
        //窗体是否显示------------用动画完成显示------------
        this.GetComponent<ShowAnimation>().Show(bShow);
        //当显示公告面板时
        if (bShow == true)
        {
            //内容显示窗体
            BulletinContentManager.instance.showBulletin(Singleton<BulletinManager>.instance.GetListNum(), Singleton<BulletinManager>.instance.GetNoticeData());
            MainApp.Instance.SetHallSubState(19);
        }
        else
        {
            MainApp.Instance.SetHallSubState(0);
            HallController.Instance.ChangeWindow(HallSunWin.Hall);
        }        
    }
}
