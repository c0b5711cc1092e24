/*
 * Controls the account window. Awake stores a static instance, caches the window parts and tabs,
 * wires the close button and listens for the login event. Show(true) reapplies the tab state
 * through init and sets the hall sub-state to SETTING. Show(false) either hands off to the
 * check-in manager or, on an ordinary close, hides open setting sub-panels and returns the hall to
 * its main window. isFirstTime decides between those two close paths: a login sets it, and the
 * next close clears it.
 */
using UnityEngine;

public class AccountInfoPanel : MonoBehaviour
{
    public static AccountInfoPanel instance;
    GameObject gobjWindow;
    GameObject _btnClose;
    GameObject black;
    GameObject _bindNotify;

    Transform settingPanel;
    UIToggle changeUserToggle;
    UIToggle bindInfoToggle;
    UIToggle realNameAuthenticationToggle;

    /// <summary>
    /// Set by onLogin and cleared by the first close after it; init also uses it to decide whether
    /// the black backdrop shows.
    /// </summary>
    public bool isFirstTime = false;

    void Awake()
    {
        instance = this;

        _btnClose = transform.Find("Window/BtnClose").gameObject;
        gobjWindow = transform.Find("Window").gameObject;
        black = transform.Find("Window/Black").gameObject;
        _bindNotify = transform.Find("Window/AccountInfo/InfoShowPanel/BindAccount").gameObject;

        settingPanel = transform.Find("Window/AccountInfo/InfoSetPanels");
        changeUserToggle = transform.Find("Window/BtnChangeUser").GetComponent<UIToggle>();
        bindInfoToggle = transform.Find("Window/BtnBindInfo").GetComponent<UIToggle>();
        realNameAuthenticationToggle = transform.Find("Window/BtnRealNameAuthentication").GetComponent<UIToggle>();

        UIEventListener.Get(_btnClose).onClick = (go) =>
        {
            Show(false);
        }
        ;

        EventSystem.register((int)Global.GameEvent.LOGIN, onLogin);
    }

    void Start()
    {
        bindInfoToggle.value = true;
    }
	

    private void showInfoPanel()
    {
        // Deactivates each child of InfoSetPanels that is currently active, so the next open
        // starts without an edit sub-panel showing.
        foreach (Transform item in settingPanel)
        {
            if (item.gameObject.activeInHierarchy)
            {
                item.gameObject.SetActive(false);
            }
        }
    }

    public void init()
    {
        if (Global.SwitchAnzhi == 1 || Global.SwitchMiGu == 1 || Global.channel == "baidu_golden_oppo" || Global.channel == "cr_huawei_gc")
        {

            changeUserToggle.gameObject.SetActive(false);
        }
        // The toggle's final visibility comes from the CHANGE_ACCOUNT flag, applied after the
        // channel check above.
        changeUserToggle.gameObject.SetActive(Singleton<FlagManager>.instance.SwitchFlag(FlagManager.flagStatus.CHANGE_ACCOUNT));

        bindInfoToggle.value = true;
        realNameAuthenticationToggle.value = false;
        changeUserToggle.value = false;

        // The backdrop appears only while isFirstTime is set, that is, on the first open after a
        // login.
        black.SetActive(isFirstTime);
    }
	
    public void Show(bool bShow)
    {
        gobjWindow.GetComponent<ShowAnimation>().Show(bShow);
		
        // The first close after a login opens check-in instead of the hall and leaves the
        // sub-panels and hall state untouched.
        if (bShow == false)
        {
            if (isFirstTime)
            {
                isFirstTime = false;
                Singleton<CheckInManager>.instance.Show();
				
            }else
            {
                showInfoPanel();
                MainApp.Instance.SetHallSubState(HallSubState.HSS_Main);
                HallController.Instance.ChangeWindow(HallSunWin.Hall);
            }
        }else
        {
            // init runs on every open, so the tab selection and channel rules are reapplied each
            // time.
            init();
            MainApp.Instance.SetHallSubState(HallSubState.SETTING);
            GuideManager.instance.hideBindNotifyInHall();
        }
    }

    private void onLogin(int id, object parm)
    {
        isFirstTime = true;
    }

    public void showBindAccountGuide(bool bShow)
    {
        _bindNotify.SetActive(bShow);
    }
}
