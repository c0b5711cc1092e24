/*
 * A nickname change panel. On enable it asks AccountInfoManager whether the name can be updated
 * and prefills the input with the current nick. setNotify then switches between a notice label and
 * a cost display. Confirm checks the input for 2 to 8 characters of CJK ideographs, letters or
 * digits, then asks yes/no. A yes runs _changeName, which stores newName and sends the update
 * request. setNickName later pushes newName to this label, the hall window and the info panel, and
 * resetNickName restores the stored nick.
 */
using UnityEngine;

public class NickNameWidget : QwPanel
{
    public static NickNameWidget instance;

    private UIInput _input;
    private UILabel _nameLabel;

    private GameObject _btnConfirm;

    private GameObject _notifyLabel;
    private GameObject _money;

    /// <summary>
    /// Holds the pending name between _changeName and setNickName; setNickName shows whatever was
    /// stored here last.
    /// </summary>
    private string newName;
    private int count;
    private void Awake()
    {
        instance = this;
        _backButton = transform.Find("BtnBack").gameObject;
        _input = transform.Find("Input").GetComponent<UIInput>();
        _nameLabel = transform.Find("Input/Label").GetComponent<UILabel>();
        _btnConfirm = transform.Find("BtnConfirm").gameObject;
        _notifyLabel = transform.Find("NotifyLabel").gameObject;
        _money = transform.Find("Money").gameObject;
        _money.SetActive(false);

        UIEventListener.Get(_btnConfirm).onClick = delegate(GameObject go)
        {
            _clkConfirm();
        };
        UIEventListener.Get(_backButton).onClick = delegate(GameObject go)
        {
            closePanel();
        };
        _notifyLabel.SetActive(false);
        _money.SetActive(false);
        // The panel wires its buttons and then starts closed; it is shown later through QwPanel.
        closePanel();
    }
    private void Start()
    {
        _nameLabel.text = Global.userInfo.nick;
    }
    void OnEnable()
    {
        Singleton<AccountInfoManager>.instance.reqGetNickIfUpdateRequest();
        _input.value = Global.userInfo.nick;
    }
    public void setNickName() {
        _nameLabel.text = newName;
        HallWindow.Instance.setNickNameLabel(newName);
        InfoShowPanel.instance.updateInfoLabel();
    }
    public void setNotify(int isUpdate)
    {
        count = isUpdate;
        // Zero shows the notice and hides the cost; every other value shows the cost instead.
        if (isUpdate == 0)
        {
            _notifyLabel.SetActive(true);
            _money.SetActive(false);
        }
        else
        {
            _notifyLabel.SetActive(false);
            _money.SetActive(true);
        }
    }
    public void resetNickName() {
        _nameLabel.text = Global.userInfo.nick;
    }
    private void _clkConfirm()
    { 
        if (string.IsNullOrEmpty(_input.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130073));
            return;
        }
        // Length counts UTF-16 units, so a two-ideograph name is accepted and any nine-character
        // name is rejected.
        if (_input.value.Length < 2 || _input.value.Length > 8)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130400));
            return;
        }
        if(!validateChineseAction(_input.value))
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(130471));
            return;
        }
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130064), NotifyType.yesNo, _changeName);
    }
    private void _changeName()
    {
        newName = _input.value;
        Singleton<AccountInfoManager>.instance.reqUpdateAcctInfoRequest(_input.value, null, 8);
    }
     
    private bool validateChineseAction(string text) {

        // The class covers U+4E00 to U+9FA5 plus ASCII letters and digits, so spaces, underscores
        // and punctuation fail the check.
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[一-龥A-Za-z0-9]+$");
        if (reg.IsMatch(text))
        {
            return true;
        }

        return false;
    }
}
