/*
 * Runs the password-reset form: it requests a verification code for a phone number, checks the new
 * password and, on success, logs in with it. Button clicks call PassWdGetManager, and its results
 * come back through verfyBindPhoneNum, setCountDown and resetAndLogin, which report through
 * NotifyWindow. setCountDown locks the code button and starts a countdown that Update shows on the
 * button until it unlocks.
 */
using UnityEngine;

public class PassWdGetWindow : MonoBehaviour
{
    public static PassWdGetWindow instance;
    public GameObject goWindowObject;
    public GameObject clkClose;
    public bool isGetPwd = false;
    public UIInput phoneNum;
    UIInput newPwd;
    UIInput code;
    UIInput confirmPwd;
    UILabel timeLabel;

    GameObject btnVerify;
    GameObject btnResetLogin;

    /// <summary>
    /// startTime 0 means no countdown has started, and Update does nothing until one has.
    /// </summary>
    private float startTime;
    private float leftSeconds;
    private float waitTime = 60;

    /// <summary>
    /// Countdown length in seconds.
    /// </summary>
    const float COOL_TIME = 180;

    void Update()
    {
        if (startTime == 0)
        {
            return;
        }
        // The button unlocks when leftSeconds drops below zero or COOL_TIME seconds have passed by
        // the clock, whichever comes first. After that the label is reset on every later frame.
        if (leftSeconds < 0 || (Time.time - startTime) >= COOL_TIME)
        {

            timeLabel.text = LanguageMgr.getValue(130007);
            btnVerify.GetComponent<Collider>().enabled = true;
            return;
        }

        // Shows whole seconds left: e.g. 179.6 reads 179, because the cast truncates.
        timeLabel.text = (int)leftSeconds + LanguageMgr.getValue(130023);
        leftSeconds -= Time.deltaTime;
    }


    void Awake()
    {
        instance = this;
        btnResetLogin = transform.Find("Window/btnResetLogin").gameObject;
        phoneNum = transform.Find("Window/PhoneNumInput").GetComponent<UIInput>();
        code = transform.Find("Window/VerifyNumInput").GetComponent<UIInput>();
        newPwd = transform.Find("Window/NewPassWdInput").GetComponent<UIInput>();
        confirmPwd = transform.Find("Window/ConfirmPassWdInput").GetComponent<UIInput>();
        btnVerify = transform.Find("Window/TimeSprite").gameObject;
        timeLabel = btnVerify.transform.FindChild("TimeLabel").GetComponent<UILabel>();

        UIEventListener.Get(btnVerify).onClick = delegate(GameObject go)
        {
            verify();
        };

        UIEventListener.Get(clkClose).onClick = delegate(GameObject go)
        {
            show(false);
        };

        UIEventListener.Get(btnResetLogin).onClick = delegate(GameObject go)
        {
            resetPwd();
        };
    }

    void verify()
    {
        // Only emptiness is checked before the request. The code button stays clickable until
        // setCountDown runs.
        if (string.IsNullOrEmpty(phoneNum.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130008), 1);
            return;
        }
        PassWdGetManager.instance.reqVerifyPhoneNum(phoneNum.value);
    }
    void resetPwd()
    {
        if (verifyInput() == false)
        {
            return;
        }
        PassWdGetManager.instance.reqResetPwd(newPwd.value, code.value);
    }

    public void show(bool isShow)
    {
        isGetPwd = isShow;
        goWindowObject.SetActive(isShow);

        // Both opening and closing clear all four inputs.
        init();
    }
    void setWaitTime()
    {
        startTime = Time.time;
        leftSeconds = COOL_TIME;
    }
    public void verfyBindPhoneNum(int resultCode)
    {
        // Closes any open message and disconnects PassWdGetManager before reporting the result.
        NotifyWindow.instance.hideMessage();
        PassWdGetManager.instance.disConnect();
        // -1, -2, -3 and 0 each map to their own message, and any other code gets a shared one.
        if (resultCode == -2)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130009), 1);
            return;
        }
        if (resultCode == -3)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130010), 1);
            return;
        }
        if (resultCode == -1)
        {

            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130011), 1);
            return;
        }
        if (resultCode == 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130012), 1);

        }
        else
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130013), 1);
        }
    }

    public void setCountDown()
    {
        btnVerify.transform.GetComponent<Collider>().enabled = false;
        setWaitTime();
    }
    public void resetAndLogin(int resultCode)
    {
        // A negative result disconnects the game server. Otherwise the phone number and new
        // password become the login account, and a connection is started before the window closes.
        WaitWindow.instance.hide();
        if (resultCode < 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130014), 1);
            NetManager.Instance.DisConnect(SEVER_TYPE.GAME_SERVER);
        }
        else
        {
            GameManager.instance.setLoginAccount(phoneNum.value, newPwd.value);
            GameManager.instance.startConnectCoroutine();
            show(false);
        }
    }

    /// <summary>
    /// Checks run in order and stop at the first failure with one message: code, new password,
    /// confirmation, match, agreement on the login panel, CJK characters in the phone number or
    /// password, then password length and characters.
    /// </summary>
    public bool verifyInput()
    {
        if (string.IsNullOrEmpty(code.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130015), 1);
            return false;
        }
        if (string.IsNullOrEmpty(newPwd.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130016), 1);
            return false;
        }
        if (string.IsNullOrEmpty(confirmPwd.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130017), 1);
            return false;
        }
        if (newPwd.value != confirmPwd.value)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130018), 1);
            return false;
        }
        if (!LoginPanel.instance.lisenceAgreed())
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150001), 1);
            return false;
        }

        //不允许包含中文字符
        string phoneStr = phoneNum.value;
        // Matches any run of characters from U+4E00 to U+9FA5, so a non-empty match means the
        // field holds such a character.
        System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"[\u4e00-\u9fa5]+");
        System.Text.RegularExpressions.Match match = regex.Match(phoneStr);
        System.Text.RegularExpressions.Match pmatch = regex.Match(newPwd.value);

        if (match.Length != 0 || pmatch.Length != 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130019), 1);
            return false;
        }

        //密码只能是8到16位的数字或字母
        if (!checkPasswd(newPwd.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130020), 1);
            return false;
        }


        return true;
    }

    void init()
    {
        phoneNum.value = string.Empty;
        code.value = string.Empty;
        newPwd.value = string.Empty;
        confirmPwd.value = string.Empty;
    }


    /// <summary>
    /// Example: "abc12345" passes with 8 letters and digits, "abc1234" fails on length and
    /// "abc_12345" fails on the underscore.
    /// </summary>
    bool checkPasswd(string passwd)
    {
        if (passwd.Length > 16 || passwd.Length < 8)
        {
            return false;
        }
        if (!IsNumAndEnCh(passwd))
        {
            return false;
        }
        return true;
    }

    bool IsNumAndEnCh(string input)
    {
        // Anchored at both ends, so every character must be an ASCII letter or digit.
        string pattern = @"^[A-Za-z0-9]+$";

        System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(pattern);

        return r.IsMatch(input);
    }
}
