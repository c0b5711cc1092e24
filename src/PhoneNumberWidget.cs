/*
 * Drives a phone-number account panel: it requests a verification code, runs a 180-second resend
 * countdown on the code button, and validates a new password before asking the user to confirm.
 * Awake wires up the fields and the click hook, then closes the panel at once. OnEnable resumes
 * any countdown held by AccountInfoManager, Update ticks it down, and OnDisable clears every
 * input. Request state reaches inherited members through _data (the phone number) and _value (the
 * code, or the code and password).
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class PhoneNumberWidget : AccountWidgetBase
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened panel.
    /// </summary>
    public static PhoneNumberWidget instance;

    private GameObject _btnGetVerCode;
    private UIInput _phoneNumberInput;
    private UIInput _verifyCodeInput;
    private UILabel _phoneNumberLabel;
    private UILabel _verifyCodeLabel;
    private UIInput _newPswInput1;
    private UIInput _newPswInput2;

    private UILabel _timeLabel;
    private float _leftTime;
    /// <summary>
    /// While true, Update lowers _leftTime every frame and the code button's collider stays
    /// disabled so it can't be clicked again.
    /// </summary>
    private bool isCountdown;

    private void Awake()
    {
        instance = this;
        initButton();
        _btnGetVerCode = transform.Find("BtnGetVerCode").gameObject;
        _phoneNumberInput = transform.Find("NumberInput").GetComponent<UIInput>();
        _verifyCodeInput = transform.Find("CodeInput").GetComponent<UIInput>();
        _phoneNumberLabel = transform.Find("NumberInput/Label").GetComponent<UILabel>();
        _verifyCodeLabel = transform.Find("CodeInput/Label").GetComponent<UILabel>();
        _newPswInput1 = transform.Find("NewPasswordInput").GetComponent<UIInput>();
        _newPswInput2 = transform.Find("ConfirmNewPasswordInput").GetComponent<UIInput>();
        _timeLabel = _btnGetVerCode.transform.Find("Label").GetComponent<UILabel>();
        UIEventListener.Get(_btnGetVerCode).onClick = delegate(GameObject go)
        {
            _clkGetVerifyCode();
        };
        closePanel();
    }
    void Start()
    {
        _type = (uint)AccountType.Account_Phone;
    }
    void Update()
    {
        if (isCountdown)
        {
            _leftTime -= Time.deltaTime;
            // Once the time drops below zero it is clamped to 0, the label gets its localized text
            // back and clicks are accepted again.
            if (_leftTime < 0)
            {
                _leftTime = 0;
                isCountdown = false;
                _timeLabel.text = LanguageMgr.getValue(130007);
                _btnGetVerCode.GetComponent<Collider>().enabled = true;
            }
            else
            {
                // The cast truncates, so 179.6 seconds shows as 179.
                _timeLabel.text = ((int)_leftTime).ToString();
            }
        }
    }

    private void OnEnable()
    {
        // Resumes from the time kept by AccountInfoManager, so reopening the panel neither
        // restarts nor drops a running countdown.
        if (Singleton<AccountInfoManager>.instance.isPhoneVerifyCountdown)
        {
            _leftTime = Singleton<AccountInfoManager>.instance.phoneVerifyCountdownTime;
            isCountdown = true;
            _timeLabel.text = ((int)_leftTime).ToString();
            _btnGetVerCode.GetComponent<Collider>().enabled = false;
        }
        else
        {
            _timeLabel.text = LanguageMgr.getValue(130007);
            isCountdown = false;
            _btnGetVerCode.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Records _data as the user's phone number, shows the typed number in the label and locks the
    /// input, then saves the new password.
    /// </summary>
    public void setPhoneNumberLabel() {
        Global.userInfo.phoneNumber = _data;
        _phoneNumberLabel.text = _phoneNumberInput.value;
        _phoneNumberInput.enabled = false;
        savePasswd();
    }
    /// <summary>
    /// Checks run in order and stop at the first failure, each with its own message: empty phone,
    /// code, password or confirmation; mismatched passwords; a regex match in the phone or
    /// password; then a non-zero result from PasswordWidget.checkPasswd.
    /// </summary>
    public override void clkSendMessage()
    {
        if(string.IsNullOrEmpty(_phoneNumberInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130008));
            return;
        }
	    if (string.IsNullOrEmpty(_verifyCodeInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130015));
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
        _data = _phoneNumberInput.value;

        Regex reg = new Regex(@"[\u4e00-\u9fa5]+");
        Match match1 = reg.Match(_data);
        Match match2 = reg.Match(_newPswInput1.value);

        // A match length of zero means no character from the regex's range was found; a match in
        // either string rejects the form.
        if (match1.Length != 0 || match2.Length != 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130019));
            return;
        }

        if (PasswordWidget.instance.checkPasswd(_newPswInput1.value) != 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130020));
            return;
        }
        _data = _phoneNumberInput.value;
        // Code and password travel as one string, e.g. code 4821 and password abc123 give
        // "4821|abc123".
        _value = _verifyCodeInput.value + "|" + _newPswInput1.value;
        // Nothing is sent yet; confirm is passed as the callback for the yes/no prompt.
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130064), NotifyType.yesNo, confirm);
    }
    private void _clkGetVerifyCode()
    {
        string phoneNumber = _phoneNumberInput.value;
        if (string.IsNullOrEmpty(phoneNumber))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130008));
            return;
        }
        _data = phoneNumber;
        _value = _verifyCodeInput.value;
        // Sets the code type before the request, which sends only the phone number.
        Singleton<AccountInfoManager>.instance.verifyCodeType = 0;
        Singleton<AccountInfoManager>.instance.reqUpdateAcctInfoRequest(_data, null, (uint)AccountType.Account_Phone_Verify);
    }

    /// <summary>
    /// Disables the code button and starts a fresh 180-second countdown for Update to run.
    /// </summary>
    public void setTimeCountdown() 
    {
        _btnGetVerCode.GetComponent<Collider>().enabled = false;
        _leftTime = 180f;
        isCountdown = true;
    }

    private void savePasswd()
    {
        // Stored under the "Passwd" PlayerPrefs key, after which both password fields are emptied.
        PlayerPrefs.SetString("Passwd", _newPswInput1.value);
        _newPswInput1.value = string.Empty;
        _newPswInput2.value = string.Empty;
    }

    private void OnDisable()
    {
        // Clearing here means each opening starts with blank inputs.
        _phoneNumberInput.value = string.Empty;
        _verifyCodeInput.value = string.Empty;
        _newPswInput1.value = string.Empty;
        _newPswInput2.value = string.Empty;
    }
}
