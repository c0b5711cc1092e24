/*
 * Holds the account-info row view and the shared base for account editing widgets. AccountInfoUI
 * finds its portrait, nickname, phone, email and password children by path in Awake and binds a
 * click on each to a matching private handler. AccountWidgetBase is what editing widgets build on.
 * A subclass calls initButton to wire BtnConfirm and BtnBack, then fills _data, _value and _type.
 * On confirmation those three fields are passed to AccountInfoManager's update request. Showing
 * and hiding a widget only toggles its own GameObject.
 */
using UnityEngine;

public class AccountInfoUI : MonoBehaviour
{
    UISprite _portraitSprite;
    GameObject _btnChangePotrait;
    GameObject _nickName;
    UILabel _nickNameLabel;
    GameObject _phoneNumber;
    UILabel _phoneNameberLabel;
    GameObject _email;
    UILabel _emailLabel;
    GameObject _passsword;
    UILabel _passwordLabel;

    void Awake()
    {
        // Transform.Find paths are relative to this object, and a missing child makes the
        // following GetComponent or gameObject access throw. These names must therefore match the
        // prefab hierarchy.
        _portraitSprite = transform.Find("PortraitSprite/Sprite").GetComponent<UISprite>();
        _btnChangePotrait = transform.Find("BtnChangePortrait").gameObject;
        _nickName = transform.Find("NickName").gameObject;
        _nickNameLabel = transform.Find("NickName/Label").GetComponent<UILabel>();
        _phoneNumber = transform.Find("PhoneNumber").gameObject;
        _phoneNameberLabel = transform.Find("PhoneNumber/Label").GetComponent<UILabel>();
        _email = transform.Find("Email").gameObject;
        _passsword = transform.Find("PassWord").gameObject;
        _passwordLabel = transform.Find("PassWord/Label").GetComponent<UILabel>();

        // Each lambda ignores the clicked object and forwards to one handler. Assigning onClick
        // with = replaces any delegate already set on that object's listener.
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

    private void _changePortrait()
    {

    }

    private void _changeNickName()
    {

    }

    private void _changePhoneNumber()
    {

    }

    private void _chagneEmail()
    {

    }

    private void _changePassword()
    {

    }
}

public class AccountWidgetBase : MonoBehaviour
{
    /// <summary>
    /// _data, _value and _type are passed in that order by confirm. For example, EmailWidget puts
    /// the address in _data and the verification code in _value.
    /// </summary>
    protected string _value;
    protected uint _type;
    protected string _data;
	
    protected GameObject _backButton;
    private GameObject _btnConfirm;

    /// <summary>
    /// A subclass must call this, as EmailWidget does from Awake, before the back and confirm
    /// buttons respond. It expects children named BtnBack and BtnConfirm.
    /// </summary>
    protected void initButton()
    {
        _backButton = transform.Find("BtnBack").gameObject;
        _btnConfirm = transform.Find("BtnConfirm").gameObject;

        UIEventListener.Get(_btnConfirm).onClick = (go) =>
        {
            clkSendMessage();
        }
		;
		
        UIEventListener.Get(_backButton).onClick = (go) =>
        {
            closePanel();
        }
        ;
    }

    public void closePanel()
    {
        gameObject.SetActive(false);
    }

    public void showPanel()
    {
        gameObject.SetActive(true);
    }
	
    /// <summary>
    /// Default confirm step: it shows message 130064 with confirm as the callback. Subclasses
    /// override it to validate input and fill the fields first.
    /// </summary>
    public virtual void clkSendMessage()
    {
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130064), 2, confirm, false);
    }

    /// <summary>
    /// Sends whatever the three fields hold at call time.
    /// </summary>
    public void confirm()
    {
        Singleton<AccountInfoManager>.instance.reqUpdateAcctInfoRequest(_data, _value, _type);
    }
	
	
}
