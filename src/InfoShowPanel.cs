/*
 * Read-only summary of the player's account: nickname, portrait, phone and email. Each row opens
 * its editing widget when clicked. OnEnable hides the phone and password rows for some channels
 * and refreshes every label from Global.userInfo and AccountInfoManager. An unbound phone or email
 * row shows a prompt, stays clickable and lights its highlight (light1 for phone, light2 for
 * email). A bound row shows the value and loses its collider. setPhoneNumber and setEmail apply
 * the bound state after a change, and portrait changes arrive through the manager's
 * OnPortraitChanged event, subscribed in Start.
 */
using UnityEngine;

public class InfoShowPanel : MonoBehaviour
{
    public static InfoShowPanel instance;
    UISprite _portraitSprite;
    GameObject _btnChangePotrait;
    GameObject _nickName;
    UILabel _nickNameLabel;
    GameObject _phoneNumber;
    UILabel _phoneNumberLabel;
    GameObject _email;
    UILabel _emailLabel;
    GameObject _passsword;

    /// <summary>
    /// light1 highlights the phone row and light2 the email row while each is unbound.
    /// </summary>
    public GameObject light1;
    public GameObject light2;


    void Awake()
    {
        instance = this;

        _portraitSprite = transform.Find("PortraitSprite/Sprite").GetComponent<UISprite>();
        _btnChangePotrait = transform.Find("BtnChangePortrait").gameObject;
        _nickName = transform.Find("NickName").gameObject;
        _nickNameLabel = transform.Find("NickName/Label").GetComponent<UILabel>();
        _phoneNumber = transform.Find("PhoneNumber").gameObject;
        _phoneNumberLabel = transform.Find("PhoneNumber/Label").GetComponent<UILabel>();
        _email = transform.Find("Email").gameObject;
        _emailLabel = transform.Find("Email/Label").GetComponent<UILabel>();
        _passsword = transform.Find("PassWord").gameObject;

        UIEventListener.Get(_btnChangePotrait).onClick = (go) =>
        {
            _changePortrait();
        }
        ;
		
        UIEventListener.Get(_nickName).onClick = (go) =>
        {
            _changeNickName();
        }
        ;
		
        UIEventListener.Get(_phoneNumber).onClick = (go) =>
        {
            _changePhoneNumber();
        }
        ;
		
        UIEventListener.Get(_email).onClick = (go) =>
        {
            _chagneEmail();
        }
        ;
		
        UIEventListener.Get(_passsword).onClick = (go) =>
        {
            _changePassword();
        }
        ;
    }

    void Start()
    {
        // Subscribed in Start, after Awake has cached _portraitSprite, which setPortrait writes
        // to.
        Singleton<AccountInfoManager>.instance.OnPortraitChanged += setPortrait;
    }

    void OnEnable()
    {
        if (Global.SwitchAnzhi == 1 || Global.SwitchMiGu == 1 || Global.channel == "baidu_golden_oppo" || Global.channel == "cr_huawei_gc")
        {
            // Nothing in this class reactivates these rows.
            _phoneNumber.SetActive(false);
            _passsword.SetActive(false);
        }
        updateInfoLabel();
    }

    public void setPortrait(string icon)
    {
        _portraitSprite.spriteName = icon;
        // Writing the icon back to the manager lets updateInfoLabel show it again on the next
        // enable.
        Singleton<AccountInfoManager>.instance.portrait = icon;
    }

    public void setPhoneNumber()
    {
        _phoneNumberLabel.text = Global.userInfo.phoneNumber;
        _phoneNumber.GetComponent<Collider>().enabled = false;
        light1.SetActive(false);
    }

    public void setEmail()
    {
        _emailLabel.text = Global.userInfo.email;
        _email.GetComponent<Collider>().enabled = false;
        light2.SetActive(false);
    }

    public void updateInfoLabel()
    {
        _nickNameLabel.text = Global.userInfo.nick;
        _portraitSprite.spriteName = Singleton<AccountInfoManager>.instance.portrait;

        string phoneNumber = Global.userInfo.phoneNumber;
        string email = Global.userInfo.email;
        // Only an exactly empty string counts as unbound. That case shows text 130069, keeps the
        // collider live and lights the highlight.
        if (phoneNumber == string.Empty)
        {
            _phoneNumberLabel.text = LanguageMgr.getValue(130069);
            _phoneNumber.GetComponent<Collider>().enabled = true;
            light1.SetActive(true);
        }else
        {
            _phoneNumberLabel.text = phoneNumber;
            _phoneNumber.GetComponent<Collider>().enabled = false;
            light1.SetActive(false);
        }

        // The same rule applies to email, with text 130070 and light2.
        if (email == string.Empty)
        {
            _emailLabel.text = LanguageMgr.getValue(130070);
            _email.GetComponent<Collider>().enabled = true;
            light2.SetActive(true);
        }else
        {
            _emailLabel.text = email;
            _email.GetComponent<Collider>().enabled = false;
            light2.SetActive(false);
        }
    }

    private void _changePortrait()
    {
        PortraitWidget.instance.showPanel();
    }

    private void _changeNickName()
    {
        NickNameWidget.instance.showPanel();
    }

    private void _changePhoneNumber()
    {
        PhoneNumberWidget.instance.showPanel();
    }

    private void _chagneEmail()
    {
        EmailWidget.instance.showPanel();
    }

    private void _changePassword()
    {
        // A password change needs a bound phone; with none, message 130071 is shown instead of
        // opening the widget.
        if (Global.userInfo.phoneNumber == string.Empty)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130071), 1);
        }else
        {
            PasswordWidget.instance.showPanel();
        }
    }
}
