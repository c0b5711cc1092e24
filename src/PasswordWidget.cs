/*
 * A password change form built on AccountWidgetBase. clkSendMessage checks the old, new and
 * confirm fields in order and stops at the first failure with a localized message. It then copies
 * the old password into _data and the new one into _value. Before the yes/no prompt, whose yes
 * invokes the base class's confirm, it also requires no CJK and 8 to 16 ASCII letters or digits.
 * savePasswd stores _value in PlayerPrefs and clears the fields, and OnDisable clears them too.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class PasswordWidget : AccountWidgetBase
{
    public static PasswordWidget instance;

    private UIInput _oldPswInput;
    private UIInput _newPswInput1;
    private UIInput _newPswInput2;
    

    void Awake()
    {
        instance = this;
        initButton();
        _oldPswInput = transform.Find("OldPasswordInput").GetComponent<UIInput>();
        _newPswInput1 = transform.Find("NewPasswordInput").GetComponent<UIInput>();
        _newPswInput2 = transform.Find("ConfirmNewPasswordInput").GetComponent<UIInput>();
        closePanel();
    }
    void Start()
    {
        // The base class's request kind; it is set in Start, so it is in place before any click
        // can reach clkSendMessage.
        _type = (uint)AccountType.Account_Passwd;       
    }

    public override void clkSendMessage()
    {
        if (string.IsNullOrEmpty(_oldPswInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130074));
            return;
        }
        if (string.IsNullOrEmpty(_newPswInput1.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130016));
            return;
        }
        if (string.IsNullOrEmpty(_newPswInput2.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130017));
            return;
        }
        if (_newPswInput1.value != _newPswInput2.value)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130018));
            return;
        }
        // These fields are filled before the CJK and format checks, so a rejected attempt still
        // leaves its inputs in _data and _value.
        _data = _oldPswInput.value;
        _value = _newPswInput1.value;

        // The pattern is unanchored, so a single ideograph anywhere in the text gives a match with
        // non-zero Length.
        Regex reg = new Regex(@"[\u4e00-\u9fa5]+");
        Match match1 = reg.Match(_data);
        Match match2 = reg.Match(_newPswInput1.value);

        if(match1.Length != 0 || match2.Length != 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130019));
            return;
        }
        // Both failure codes share one message. For example, "abc123" has length 6 and returns 1,
        // while "abcd_1234" returns 2 because of the underscore.
        if(checkPasswd(_newPswInput1.value) != 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130020));
            return;
        }
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130064), NotifyType.yesNo, confirm);
    }

    public void savePasswd()
    {
        // Persists _value under the "Passwd" key, so _value must still hold the confirmed new
        // password when this runs.
        PlayerPrefs.SetString("Passwd", _value);
        _newPswInput1.value = string.Empty;
        _newPswInput2.value = string.Empty;
        _oldPswInput.value = string.Empty;
    }

    /// <summary>
    /// 判断长度为8到16个单位
    /// </summary>
    /// <param name="passwd"></param>
    /// <returns></returns>
    public int checkPasswd(string passwd)
    {       
        //长度8~16
        if (passwd.Length > 16 || passwd.Length < 8)
            return 1;
        //数字字母
        if (!IsNumAndEnCh(passwd))
            return 2;              
        return 0;
    }

    /// <summary>
    /// 判断是否满足数字字母
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static bool IsNumAndEnCh(string input)
    {
        // The pattern is anchored with + so the whole string must be ASCII letters or digits, and
        // the empty string fails.
        string patten = "^[A-Za-z0-9]+$";
        Regex reg = new Regex(patten);
        return reg.IsMatch(input);
    }

    private void OnDisable()
    {
        _oldPswInput.value = string.Empty;
        _newPswInput1.value = string.Empty;
        _newPswInput2.value = string.Empty;
    }
}
