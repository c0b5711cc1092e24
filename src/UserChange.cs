/*
 * A switch-account form. clkChangeAccount requires both fields, stores the account in _data and
 * the password in _value, and asks yes/no. confirm passes them to GameManager as login credentials
 * and clears the inputs. It then marks a non-guest login of type 1, starts the connect coroutine,
 * hides AccountInfoPanel and logs out the uin currently in Global.userInfo.
 */
using UnityEngine;

public class UserChange : AccountWidgetBase
{
    public static UserChange instance;
    private UIInput _accountInput;
    private UIInput _passwdInput;
    private GameObject _btnChange;

    private void Awake()
    {
        instance = this;
        _accountInput = transform.Find("AccountInput").GetComponent<UIInput>();        
        _passwdInput = transform.Find("PasswdInput").GetComponent<UIInput>();
        _btnChange = transform.Find("BtnChange").gameObject;
        UIEventListener.Get(_btnChange).onClick = delegate(GameObject go)
        {
            clkChangeAccount();
        };
    }

    private void clkChangeAccount()
    {
        if (string.IsNullOrEmpty(_accountInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130075));
            return;
        }
        if (string.IsNullOrEmpty(_passwdInput.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130076));
            return;
        }
        _data = _accountInput.value;
        _value = _passwdInput.value;
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130077), NotifyType.yesNo, confirm);
    }
    /// <summary>
    /// Inside this class the name confirm resolves to this private method, so the prompt in
    /// clkChangeAccount runs the account switch rather than the base class's confirm.
    /// </summary>
    private void confirm()
    {
        GameManager.instance.setLoginAccount(_data, _value);        
        _passwdInput.value = string.Empty;
        _accountInput.value = string.Empty;
        GameManager.instance.loginType = 1;
        GameManager.instance.isTorist = false;
        GameManager.instance.startConnectCoroutine();
        AccountInfoPanel.instance.Show(false);
        UserOperator.logout(Global.userInfo.uin.ToString());
    }

    /// <summary>
    /// Clears both fields whenever the form is hidden, so a typed password does not reappear on the
    /// next open.
    /// </summary>
    private void OnDisable()
    {
        _accountInput.value = string.Empty;
        _passwdInput.value = string.Empty;
    }
}
