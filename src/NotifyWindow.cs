/*
 * Shows a modal message, either as a loading notice with no buttons or as a prompt with one or two
 * buttons, and blocks app-wide Escape handling while it is open. showMessage enables the component
 * and sets MainApp.enableEscape to false, and hideMessage reverses both, so Update polls Escape
 * only while a message is up. Confirm hides the window and then runs the stored callback; cancel,
 * and Escape when allowed, only hide it.
 */
using UnityEngine;

public class NotifyWindow : MonoBehaviour
{
    public static NotifyWindow instance;

    GameObject gobjWindow;
    UILabel labelMessage;
    UILabel labelMessage2;
    GameObject btnConfirm;
    GameObject btnCancel;
    GameObject gobjLoading;
    UISprite imgBg;
    bool _isEscape = false;
    /// <summary>
    /// Set for each message from showMessage's Escape argument. When it is false, Escape presses
    /// are ignored.
    /// </summary>
    private bool isEscape
    {
        get
        {
            return _isEscape;
        }
        set
        {
            _isEscape = value;
            Debug.Log("_isEscape = " + _isEscape);
        }
    }

    public delegate void NotifyBtnClick();
    /// <summary>
    /// Replaced on every prompt that has buttons. The loading form leaves it unchanged but hides
    /// the confirm button.
    /// </summary>
    NotifyBtnClick onClkConfirm { get; set; }

    Vector3 pos1;
    Vector3 pos2;

    public float pixelDensity = 1f;

    void Awake()
    {
        instance = this;
        gobjWindow = transform.Find("Window").gameObject;
        labelMessage = gobjWindow.transform.Find("LabelMessage").GetComponent<UILabel>();
        labelMessage2 = gobjWindow.transform.Find("LabelMessage2").GetComponent<UILabel>();
        btnConfirm = gobjWindow.transform.Find("BtnConfirm").gameObject;
        btnCancel = gobjWindow.transform.Find("BtnCancel").gameObject;
        gobjLoading = gobjWindow.transform.Find("ImgLoading").gameObject;
        imgBg = gobjWindow.transform.Find("ImgBg").GetComponent<UISprite>();

        // Fixed button spots for the two-button layout, confirm on the right and cancel on the
        // left. One button centres confirm at the same height.
        pos1 = new Vector3(128, -110, 0);
        pos2 = new Vector3(-139, -110, 0);

        btnConfirm.transform.Find("Label").GetComponent<UILabel>().text = LanguageMgr.getValue(130042);
        btnCancel.transform.Find("Label").GetComponent<UILabel>().text = LanguageMgr.getValue(121025);

        UIEventListener.Get(btnConfirm).onClick = delegate(GameObject go)
        {
            _clkConfirm();
        };
        UIEventListener.Get(btnCancel).onClick = delegate(GameObject go)
        {
            _clkCancel();
        };
    }

    void _clkConfirm()
    {
        // Hiding before the callback lets the callback open a new message without it being closed
        // straight afterwards.
        hideMessage();
        if (onClkConfirm != null)
        {
            onClkConfirm();
        }
    }
    void _clkCancel()
    {
        onConcel();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isEscape)
            {
                return;
            }
            onConcel();
        }
    }
    public void hideMessage()
    {
        isEscape = false;
        // Disabling the component stops Update, so Escape is not polled while the window is
        // hidden.
        enabled = false;
        gobjWindow.SetActive(false);
        MainApp.Instance.enableEscape = true;
    }
    public void showMessage(string msg, int btnCount = 0, NotifyBtnClick clkConfirm = null, bool Escape = false)
    {
        Debug.LogError("showMessage__________________" + msg);
        enabled = true;

        MainApp.Instance.enableEscape = false;
        isEscape = Escape;
        gobjWindow.SetActive(true);

        // The loading form writes to the second label and turns on the spinner sprite and its
        // animation. The prompt form uses the first label and turns both off.
        if (btnCount == 0)
        {
            labelMessage2.text = msg;
            labelMessage.text = string.Empty;
            btnConfirm.SetActive(false);
            btnCancel.SetActive(false);
            // In every form the background width is labelMessage's width plus 50.
            imgBg.width = labelMessage.width + 50;
            gobjLoading.GetComponent<UISprite>().enabled = true;
            gobjLoading.GetComponent<UISpriteAnimation>().enabled = true;
        }
        else
        {
            labelMessage.text = msg;
            labelMessage2.text = string.Empty;
            gobjLoading.GetComponent<UISprite>().enabled = false;
            gobjLoading.GetComponent<UISpriteAnimation>().enabled = false;
            onClkConfirm = clkConfirm;
            btnConfirm.SetActive(true);
            if (btnCount == 1)
            {
                btnCancel.SetActive(false);
                imgBg.width = labelMessage.width + 50;
                btnConfirm.transform.localPosition = new Vector3(0, pos1.y, 0);
            }
            else
            {
                btnCancel.SetActive(true);

                imgBg.width = labelMessage.width + 50;
                btnConfirm.transform.localPosition = new Vector3(pos1.x, pos1.y, 0);
                btnCancel.transform.localPosition = new Vector3(pos2.x, pos2.y, 0);
            }  
        }
    }

    void onConcel()
    {
            hideMessage();
    }

    CharacterInfo mTempChar;

    float finalSpacingX;

    public int rectWidth = Mathf.Max(0, 1000000);

}
