/*
 * Runs the login notice window. Closing it with either button first requires the licence to be
 * accepted; it then enters the game hall and starts the connection before hiding the window and
 * the licence panel.
 */
using UnityEngine;

public class LoginBulletPanel : MonoBehaviour
{
    public static LoginBulletPanel instance;
    public GameObject goWindow;
    //关闭按钮
    private GameObject _closeButton;

    private GameObject btnEnter;

    public LisencePanel lisenceScript;

    void Awake()
    {
        //设置静态标签
        instance = this;

        //初始化窗体按钮
        _closeButton = transform.Find("Window/BtnClose").gameObject;
        btnEnter = transform.Find("Window/BtnEnter").gameObject;
        //添加监听事件
        UIEventListener.Get(_closeButton).onClick = delegate(GameObject go)
        {
            Show(false);
        };

        UIEventListener.Get(btnEnter).onClick = delegate(GameObject go)
        {
            Show(false);
        };
    }

    //是否显示窗体
    public void Show(bool bShow)
    {
        // Without agreement a notice is shown and the method returns early, so the window stays
        // open.
        if(!bShow)
        {
            if(lisenceScript.IsLisenceAgreed)
            {
                UpdateManager.instance.enterGameHall();
            }
            else
            {
                NotifyWindow.instance.showMessage("勾选同意游戏使用许可及服务协议后可进入游戏");
                return;
            }
            GameManager.instance.startConnectCoroutine();
        }
        goWindow.SetActive(bShow);
        lisenceScript.Show(bShow);
        goWindow.GetComponent<ShowAnimation>().Show(bShow);
        BulletinContentManager.instance.resetScrollView();
    }
}
