/*
 * Email-binding widget built on AccountWidgetBase. The get-code button validates the address and
 * asks AccountInfoManager for a mail verification code. setTimeCountdown locks that button for 60
 * seconds, Update counts down each frame and unlocks it at zero, and OnEnable resumes a countdown
 * the manager tracks. The confirm button validates the address and code, stores them in _data and
 * _value, and asks for confirmation before the base sends the MODIFY_EMAIL request. setEmailLabel
 * applies a completed bind to Global.userInfo and to the form.
 */
using UnityEngine;
using UnityEngine.UI;
public class EmailWidget : AccountWidgetBase
{
    public static EmailWidget instance;
    GameObject _btnGetVerCode;
    UIInput _emailInput;
    UIInput _verifyCodeInput;
    UILabel _emailLabel;
    UILabel _timeLabel;

    float _leftTime;
    bool isCountdown;
    
    void Awake()
    {
        instance = this;
        // initButton runs first, so the base's back and confirm buttons are wired before the panel
        // hides itself at the end of Awake.
        initButton();
        _btnGetVerCode = transform.Find("BtnGetVerCode").gameObject;
        _emailInput = transform.Find("EmailInput").GetComponent<UIInput>();
        _verifyCodeInput = transform.Find("CodeInput").GetComponent<UIInput>();
        _emailLabel = transform.Find("EmailInput/Label").GetComponent<UILabel>();
        _timeLabel = _btnGetVerCode.transform.Find("Label").GetComponent<UILabel>();

        UIEventListener.Get(_btnGetVerCode).onClick = (go) =>
        {
            _clkGetVerifyCode();
        }
        ;

        // The widget hides itself after setup; it is opened later through showPanel.
        closePanel();
    }

    void Start()
    {
        // Start runs when the widget is first active, before any click can reach clkSendMessage,
        // so _type is set by the time confirm sends it.
        _type = (uint)FishStructs.ModifyType.MODIFY_EMAIL;
    }
    void Update()
    {
        if (isCountdown)
        {
            // Example: starting from 60, after 0.5 s _leftTime is 59.5 and the label shows 59
            // because the cast truncates. Once the time drops below 0, it is clamped, text 130007
            // returns and the button's collider is re-enabled.
            _leftTime -= Time.deltaTime;
            if (_leftTime < 0)
            {
                _leftTime = 0;
                isCountdown = false;
                _timeLabel.text = LanguageMgr.getValue(130007);
                _btnGetVerCode.GetComponent<Collider>().enabled = true;
            }else
            {
                _timeLabel.text = ((int)_leftTime).ToString();
            }
        }
    }

    void OnEnable()
    {
        // Picks up a countdown kept by the manager so reopening the widget keeps the lock, and
        // sets isCountdown so the label is ticked.
        if (Singleton<AccountInfoManager>.instance.isMailVerifyCountdown)
        {
            _leftTime = Singleton<AccountInfoManager>.instance.mailVerifyCountdownTime;
            isCountdown = true;
            _timeLabel.text = ((int)_leftTime).ToString();
            _btnGetVerCode.GetComponent<Collider>().enabled = false;
        }else
        {
            _timeLabel.text = LanguageMgr.getValue(130007);
            isCountdown = false;
            _btnGetVerCode.GetComponent<Collider>().enabled = true;
        }
    }
    public void setEmailLabel()
    {
        // The address comes from _data, saved by clkSendMessage, while the label takes the input's
        // current value.
        Global.userInfo.email = _data;
        _emailLabel.text = _emailInput.value;
        // Disabling the input stops further edits after a bind.
        _emailInput.enabled = false;
    }
	
    public override void clkSendMessage()
    {	
        // Checks run in order, and each failure shows its own message and stops: empty address,
        // then empty code, then address format.
        if (string.IsNullOrEmpty(_emailInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130067), 1);
            return;
        }

        if (string.IsNullOrEmpty(_verifyCodeInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130015), 1);
            return;
        }

        bool isEmailValid = System.Text.RegularExpressions.Regex.IsMatch(_emailInput.value, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"); 

        if (!isEmailValid)
        {

            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130068), 1);
            return;
        }

        _data = _emailInput.value;
        _value = _verifyCodeInput.value;
        // The same confirmation as the base; on accept, confirm sends _data, _value and _type.
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130064), 2, confirm, false);
    }

    private void _clkGetVerifyCode()
    {
        if (string.IsNullOrEmpty(_emailInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130067), 1);
            return;
        }

        bool isEmailValid = System.Text.RegularExpressions.Regex.IsMatch(_emailInput.value, @"\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*"); 

        if (!isEmailValid)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130068), 1);
            return;
        }

        // verifyCodeType 1 is stored on the manager for this email request. The value argument is
        // null because only the address is sent.
        Singleton<AccountInfoManager>.instance.verifyCodeType = 1;
        Singleton<AccountInfoManager>.instance.reqUpdateAcctInfoRequest(_emailInput.value, null, (uint)FishStructs.ModifyType.MODIFY_MAIL_VERIFY_CODE);		
    }
	
	
    /// <summary>
    /// Disabling the collider blocks clicks, and setting isCountdown lets Update tick the 60
    /// seconds down and restore the button.
    /// </summary>
    public void setTimeCountdown()
    {
        _btnGetVerCode.GetComponent<Collider>().enabled = false;
        _leftTime = 60;
        isCountdown = true;
    }

}
