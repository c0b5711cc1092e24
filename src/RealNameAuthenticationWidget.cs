/*
 * The real-name verification form, backed by the DataAccountInfo module. OnEnable refreshes the
 * form and registers for the LOGIN event, which OnDisable unregisters, so the form refreshes again
 * after a login while visible. Submit requires a non-empty ID and a name of at least two CJK
 * ideographs. It then writes both to the module, sends the request and clears the inputs. The
 * refresh shows the ID and a masked name. Depending on authenticationStatus it either unlocks the
 * form and clears inputs and module fields, or disables the input colliders and hides submit.
 */
using UnityEngine;

public class RealNameAuthenticationWidget : MonoBehaviour {

    public static RealNameAuthenticationWidget instance;
    private GameObject btnSubmit;
    private UISprite idCardSprite;
    private UISprite nameSprite;
    private UILabel statusLabel;
    private UIInput idCardInput;
    private UIInput nameInput;

    void Awake()
    {
        instance = this;
        btnSubmit = transform.Find("BtnSubmit").gameObject;
        UIEventListener.Get(btnSubmit).onClick = delegate(GameObject go)
        {
            onButtonClicked();
        };
        idCardSprite = transform.Find("IDCardInput").GetComponent<UISprite>();
        nameSprite = transform.Find("NameInput").GetComponent<UISprite>();
        statusLabel = transform.Find("StatusLabel/DetailLabel").GetComponent<UILabel>();
        idCardInput = transform.Find("IDCardInput").GetComponent<UIInput>();
        // Writes the localized prompt into each input's label.
        idCardInput.label.text = LanguageMgr.getValue(150261);
        nameInput = transform.Find("NameInput").GetComponent<UIInput>();
        nameInput.label.text = LanguageMgr.getValue(150262);
    }

    private void onLogin(int id, object parm)
    {
        updateRealNameAuthenticationWidget();
    }

    void OnEnable()
    {
        updateRealNameAuthenticationWidget();

        EventSystem.register((int)Global.GameEvent.LOGIN, onLogin);
    }
    void OnDisable()
    {
        EventSystem.unregEvent((int)Global.GameEvent.LOGIN, onLogin);
    }

    private void onButtonClicked()
    {
        // The ID is only checked for being non-empty here; no format is enforced.
        if (idCardInput.value == string.Empty)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150030));
        }
        else if (nameInput.value.Length < 2)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150031));
        }
        else if (!validateChineseAction(nameInput.value)) {
            // Names with Latin letters, digits or spaces get the same message as names that are
            // too short.
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150031));
        }
        else
        {

            DataAccountInfo data = DataCenter.getModule<DataAccountInfo>();
            data.idCard = idCardInput.value;
            data.name = nameInput.value;
            data.reqAuthenticationActionRequest();
            idCardInput.value = string.Empty;
            nameInput.value = string.Empty;
        }
    }

    public void updateRealNameAuthenticationWidget()
    {
        DataAccountInfo data = DataCenter.getModule<DataAccountInfo>();
        idCardInput.value = data.idCard;
        nameInput.value = string.Empty;
        // Masks every character but the last. For example, a 3-character name gives count 2, two
        // asterisks, then Substring(2) adds the last character; an empty name gives count 0 and
        // nothing is appended.
        int count = data.name.Length;
        count = count > 0 ? count - 1 : 0;
        for (int i = 0; i < count; ++i)
        {
            nameInput.value += "*";
        }
        nameInput.value += data.name.Substring(count);
        switch (data.authenticationStatus)
        {
            case DataAccountInfo.SET:
                statusLabel.text = LanguageMgr.getValue(150032);
                idCardSprite.spriteName = "Input1";
                nameSprite.spriteName = "Input1";

                // In this state the masked values just written are wiped and the module fields are
                // cleared. The masked display therefore remains only for verified, verifying or
                // unhandled statuses.
                idCardInput.value = string.Empty;
                nameInput.value = string.Empty;
                // Enabling the colliders lets the inputs receive touches again; the locked states
                // below disable them instead.
                idCardInput.gameObject.GetComponent<Collider>().enabled = true;
                nameInput.gameObject.GetComponent<Collider>().enabled = true;
                data.idCard = string.Empty;
                data.name = string.Empty;
                btnSubmit.SetActive(true);
                break;
            case DataAccountInfo.VERIFIED:
                statusLabel.text = LanguageMgr.getValue(150033);
                idCardSprite.spriteName = "BasicButton_01_down";
                nameSprite.spriteName = "BasicButton_01_down";
                idCardInput.gameObject.GetComponent<Collider>().enabled = false;
                nameInput.gameObject.GetComponent<Collider>().enabled = false;
                btnSubmit.SetActive(false);                
                break;
            case DataAccountInfo.VERIFYING:
                statusLabel.text = LanguageMgr.getValue(150034);
                idCardSprite.spriteName = "BasicButton_01_down";
                nameSprite.spriteName = "BasicButton_01_down";
                idCardInput.gameObject.GetComponent<Collider>().enabled = false;
                nameInput.gameObject.GetComponent<Collider>().enabled = false;
                btnSubmit.SetActive(false);                
                break;
            case DataAccountInfo.VERIFIED_FAILD:
                statusLabel.text = LanguageMgr.getValue(150035);
                idCardSprite.spriteName = "Input1";
                nameSprite.spriteName = "Input1";

                idCardInput.value = string.Empty;
                nameInput.value = string.Empty;
                idCardInput.gameObject.GetComponent<Collider>().enabled = true;
                nameInput.gameObject.GetComponent<Collider>().enabled = true;
                btnSubmit.SetActive(true);
                data.idCard = string.Empty;
                data.name = string.Empty;
                break;
        }
    }

    private bool validateChineseAction(string text)
    {
        
        // Only ideographs in U+4E00 to U+9FA5 match, so a name with a middle dot, a letter or a
        // space fails.
        System.Text.RegularExpressions.Regex reg = new System.Text.RegularExpressions.Regex(@"^[一-龥]+$");
        if (reg.IsMatch(text))
        {
            return true;
        }

        return false;
    }
}
