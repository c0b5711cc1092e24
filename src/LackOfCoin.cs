/*
 * Window shown when the player runs short of coins. Its two action buttons both leave the current
 * game for the hall, and its close button only hides the window. The static instance is set in
 * Awake, and showMessage opens the window with two lines of text.
 */
using UnityEngine;

public class LackOfCoin : MonoBehaviour {
    public static LackOfCoin instance;

    private GameObject gobjWindow;
    private UILabel labelMessage;
	private UILabel labelMessage2;
    private GameObject btnConfirm;
    private GameObject btnRecharge;
    private GameObject gobjLoading;
    private UISprite imgBg;

    private GameObject _closeButton; //关闭按钮

    private void Awake()
    {
        instance = this;

        gobjWindow = transform.FindChild("Window").gameObject;
        labelMessage = gobjWindow.transform.FindChild("LabelMessage").GetComponent<UILabel>();
		labelMessage2 = gobjWindow.transform.FindChild("LabelMessage2").GetComponent<UILabel>();
        btnConfirm = gobjWindow.transform.FindChild("BtnConfirm").gameObject;
        // The recharge button is the child named BtnCancel.
        btnRecharge = gobjWindow.transform.FindChild("BtnCancel").gameObject;
        gobjLoading = gobjWindow.transform.FindChild("ImgLoading").gameObject;
        imgBg = gobjWindow.transform.FindChild("ImgBg").GetComponent<UISprite>();

        _closeButton = transform.Find("Window/BtnClose").gameObject;

        //多语言
        btnConfirm.transform.Find("Label").GetComponent<UILabel>().text = LanguageMgr.getValue(150265);
        btnRecharge.transform.Find("Label").GetComponent<UILabel>().text = LanguageMgr.getValue(150242);

        //回调
        UIEventListener.Get(btnConfirm).onClick = (go)=>
        {
            _clkGetExtraCoin();
        };
        
        UIEventListener.Get(btnRecharge).onClick = (go) =>
        {
            _clkRecharge();
        };

        // Closing only hides the window; the player stays in the game.
        UIEventListener.Get(_closeButton).onClick = (go) =>
        {
            _closeWin();
        };
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    void _closeWin()
    {
        gobjWindow.SetActive(false);
    }

    /// <summary>
    /// 点击领取
    /// </summary>
    void _clkGetExtraCoin()
    {
        _closeWin();
        LeaveGame();
    }

    /// <summary>
    /// 返回大厅
    /// </summary>
    private void LeaveGame()
    {
        WaitWindow.instance.hide();
        SceneManager.instance.reqLeaveGame();
        GameNotify.instance.hideMobileChargeNotify();
        MainApp.Instance.SetGameState(GAME_STATE.GAME_STATE_HALL);
        DonateManager.instance.showReq = true;
    }

    /// <summary>
    /// 点击充值
    /// </summary>
    void _clkRecharge()
    {
        _closeWin();
        _closeWin();

        //离开游戏
        WaitWindow.instance.hide();
        SceneManager.instance.reqLeaveGame();
        GameNotify.instance.hideMobileChargeNotify();
        MainApp.Instance.SetGameState(GAME_STATE.GAME_STATE_HALL);
    }

    /// <summary>
    /// Reactivates the window on every call and replaces both labels.
    /// </summary>
    public void showMessage(string text1, string text2)
    {
        gobjWindow.SetActive(true);
        labelMessage.text = text1;
		labelMessage2.text = text2;
    }
}
