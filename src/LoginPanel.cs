/*
 * Runs the account login screen. Each time the panel is enabled, the fields are prefilled
 * according to the last login type. The login and guest buttons check the licence, copy the
 * credentials into GameManager and start its connection coroutine. Awake wires the buttons and
 * then hides the panel, so it appears through showPanel(true), which also hides the hall and game
 * controllers.
 */
using UnityEngine;

public class LoginPanel : MonoBehaviour
{
    /// <summary>
    /// GameManager.loginType: the login button sets 0 and a user change sets 1.
    /// </summary>
    public enum LOGIN_TYPE
    {
        AUTO = 0,
        ANZHI = 2,
    }

    public static LoginPanel instance;

    /// <summary>
    /// 帐号
    /// </summary>
    public UIInput accountInput;
    /// <summary>
    /// 密码
    /// </summary>
    public UIInput passwdInput;

    public GameObject btnLogin;
    public GameObject btnTorist;
    public GameObject btnGetPasswd;
    public GameObject btnBindPhone;
    public GameObject btnService;


    public UITexture bg;

    public LisencePanel lisenceScript;


    void Awake()
    {
        instance = this;

        UIEventListener.Get(btnLogin).onClick = (GameObject go) =>
        {
            clkLogin();
        };

        UIEventListener.Get(btnTorist).onClick = (GameObject go) =>
        {
            clkTorist();
        };

        UIEventListener.Get(btnGetPasswd).onClick = (GameObject go) =>
        {
            clkGetPasswd();
        };

        UIEventListener.Get(btnBindPhone).onClick = (GameObject go) =>
        {
            clkBindPhone();
        };

        UIEventListener.Get(btnService).onClick = (GameObject go) =>
        {
            OpenOnlineService();
        };

        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        if (lisenceScript != null)
        {
            lisenceScript.Show(true);
        }
        SingletonMonoBehavior<AnnoucementManager>.instance.showAnnoucement(true, true);
        // The prefill runs on every enable, so returning to the login screen after a user change
        // shows the stored account.
        setAccountAndPassword();
    }

    void OnDisable()
    {
        if (lisenceScript != null)
        {
            lisenceScript.Show(false);
        }
    }

    void Start()
    {
        // In the DynUpdate scene the background is loaded through AssetManager by name and folder;
        // in any other scene it comes from Resources at the matching path.
        if (Application.loadedLevelName == "DynUpdate")
        {
            bg.mainTexture = Singleton<AssetManager>.instance.getOrLoadAsset("bg", "GameBackground/Bg/") as Texture;
        }
        else
        {
            bg.mainTexture = Resources.Load("GameBackground/Bg/bg") as Texture;
        }
    }

    public void showPanel(bool bShow)
    {
        if (bShow)
        {
            HallController.Instance.Show(false);
            GameController.Instance.Show(false);
            // UpdateManager is optional; it is told the hall is being entered only when an
            // instance exists.
            if (UpdateManager.instance != null)
            {
                UpdateManager.instance.enterGameHall();
            }
        }
        gameObject.SetActive(bShow);
        bg.gameObject.SetActive(bShow);
    }
    /// <summary>
    /// 返回许可协议是否被接受
    /// </summary>
    /// <returns></returns>
    public bool lisenceAgreed()
    {
        // Without a licence panel, the licence counts as accepted.
        if (lisenceScript != null)
        {
            return lisenceScript.IsLisenceAgreed;
        }
        return true;
    }
    /// <summary>
    /// 登陆按钮点击
    /// </summary>
    public void clkLogin()
    {
        // Checks run in order: licence, account, password. The first one that fails shows its
        // localized notice and stops, leaving the typed values in place.
        if (!lisenceScript.IsLisenceAgreed)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150001), 1, null, false);
            return;
        }

        if (string.IsNullOrEmpty(accountInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130060), 1, null, false);
            return;
        }

        if (string.IsNullOrEmpty(passwdInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130061), 1, null, false);
            return;
        }

        GameManager.instance.setLoginAccount(accountInput.value, passwdInput.value);
        GameManager.instance.autoLogin = false;
        // loginType 0 marks a button login; setAccountAndPassword uses it later to prefill the
        // phone number and the saved password.
        GameManager.instance.loginType = 0;
        GameManager.instance.isTorist = false;
        GameManager.instance.startConnectCoroutine();

        // Both fields are cleared only after their values have been handed to GameManager.
        passwdInput.value = string.Empty;
        accountInput.value = string.Empty;
    }

    /// <summary>
    /// 找回密码按钮点击
    /// </summary>
    void clkGetPasswd()
    {
        PassWdGetWindow.instance.show(true);
    }

    void clkBindPhone()
    {

    }

    /// <summary>
    /// 游客点击
    /// </summary>
    public void clkTorist()
    {
        if (!lisenceScript.IsLisenceAgreed)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150001), 1, null, false);
            return;
        }

        // A guest login blanks both the inputs and GameManager's stored credentials, so no account
        // from an earlier login is sent.
        passwdInput.value = string.Empty;
        accountInput.value = string.Empty;
        GameManager.instance.account = string.Empty;
        GameManager.instance.psw = string.Empty;
        GameManager.instance.autoLogin = false;
        GameManager.instance.isTorist = true;
        GameManager.instance.startConnectCoroutine();
    }

    void OpenOnlineService()
    {
        ServiceWindow.instance.OpenOnlineService();
    }

    /// <summary>
    /// Enables or disables both login buttons together, following the licence state.
    /// </summary>
    void _onLisenceStatusChange(bool bAgree)
    {
        QwHelp.SetButtonEnable(btnLogin, bAgree);
        QwHelp.SetButtonEnable(btnTorist, bAgree);
    }

    void setAccountAndPassword()
    {
        // Only loginType 0 and 1 prefill anything. With 0, the saved phone number and the Passwd
        // preference fill the fields unless the last login was a guest or no phone number is
        // stored. With 1, the GameManager account is shown and the password is left empty. Any
        // other value changes nothing.
        if (GameManager.instance.loginType == 0)
        {
            if (!GameManager.instance.isTorist && !string.IsNullOrEmpty(Global.userInfo.phoneNumber))
            {
                accountInput.label.languageId = 0;
                passwdInput.label.languageId = 0;
                accountInput.value = Global.userInfo.phoneNumber;
                passwdInput.value = PlayerPrefs.GetString("Passwd", string.Empty);
            }
        }
        else if (GameManager.instance.loginType == 1)
        {
            accountInput.value = GameManager.instance.account;
            passwdInput.value = string.Empty;
        }
    }
}
