/*
 * Keeps the quantity chooser of the exchange pop-up in step: input field, slider, total price
 * label and description label. Quantity changes come from the add and sub buttons, slider drags
 * and typed input. Each path recomputes the price as quantity times simplePrice and the
 * description from quantity times des. Holding a button repeats the step every fixed update once
 * the press has lasted over one second. ExchangePanel sets the static simplePrice and des before
 * the pop-up opens, and getBuyNUM reads the chosen quantity back.
 */
using UnityEngine;

public class ExchangeNum : MonoBehaviour
{

    public static ExchangeNum instance = null;

    private GameObject Slider;
    private UILabel priceLabel;
    private UILabel ticketLabel;

    /// <summary>
    /// Per-unit multiplier for the description text, set per item by ExchangePanel.
    /// </summary>
    public static int des;
    public static int simplePrice;

    /// <summary>
    /// Label of this object's UIInput. The add, sub and typed-input paths read the current quantity
    /// from its text.
    /// </summary>
    public static UILabel BuyNumLabel;

    public GameObject ItemDes;

    private UILabel DesLabel;

    private GameObject addButton;
    private GameObject subButton;
    private Transform _transForm;

    void Awake()
    {
        instance = this;

        _transForm = transform;
        // Both labels are looked up two levels up under "Exchange", so this object must sit at
        // that depth in the hierarchy.
        priceLabel = _transForm.parent.parent.FindChild("Exchange/PriceLabel").GetComponent<UILabel>();
        ticketLabel = _transForm.parent.parent.FindChild("Exchange/TicketLabel").GetComponent<UILabel>();
        BuyNumLabel = _transForm.Find("Label").GetComponent<UILabel>();

        Slider = _transForm.parent.FindChild("Slider").gameObject;
        addButton = _transForm.parent.Find("AddSprite").gameObject;
        subButton = _transForm.parent.Find("SubSprite").gameObject;

        DesLabel = ItemDes.transform.GetComponent<UILabel>();

        UIEventListener.Get(Slider.transform.FindChild("Thumb").gameObject).onDrag = getSliderValue;

       

        // Every change to the typed value runs getInputValue.
        EventDelegate.Add(_transForm.GetComponent<UIInput>().onChange, getInputValue);

    }
    void OnChangeNeedTicket(int TicketNum)
    {
        // Compares the needed total with the balance shown in ticketLabel. The quantity turns
        // white when the total exceeds the balance and black otherwise.
        if (TicketNum > int.Parse(ticketLabel.text))
        {
            BuyNumLabel.color = Color.white;
        }
        else
        {
            BuyNumLabel.color = Color.black;
        }
    }

    void addNum(int count = 1)
    {
        int num = int.Parse(BuyNumLabel.text);
        num = num + count;

        // The quantity is capped at 999. The slider stores quantity / 1000, so 999 maps to 0.999.
        if(num > 999)
        {
            num = 999;
        }

        priceLabel.text = (num * (simplePrice)).ToString();
        _transForm.GetComponent<UIInput>().value = num.ToString();
        DesLabel.text = string.Format(LanguageMgr.getValue(150067), num * des);
       Slider.transform.GetComponent<UISlider>().value = ((float)num) / 1000.0f;

    }
    public void OnEnable()
    {
        // Each time the chooser is shown, the quantity resets to 1 and the slider to 0.001 (1 /
        // 1000). Press state is also cleared, so no repeat carries over from the last use.
        pressed = false;
        isClick = false;
        _transForm.GetComponent<UIInput>().value = "1";
        Slider.transform.GetComponent<UISlider>().value = 0.001f;
    }

    void Start()
    {
        // Start runs once, so this first colour check uses the single-unit price only on the first
        // enable.
        OnChangeNeedTicket(simplePrice);
    }


    void subNum(int count = 1)
    {
        int num = int.Parse(BuyNumLabel.text);
        num = num - count;

        // The lower bound is 1, matching the slider's minimum of 0.001.
        if (num < 1)
        {
            num = 1;
        }

        priceLabel.text = (num * (simplePrice)).ToString();
        _transForm.GetComponent<UIInput>().value = num.ToString();
        DesLabel.text = string.Format(LanguageMgr.getValue(150067), num * des);
        Slider.transform.GetComponent<UISlider>().value = ((float)num) / 1000.0f;

    }

    void getSliderValue(GameObject obj, Vector2 v)
    {
        // The slider's 0 to 1 range maps to 0 to 1000. For example, 0.2504 gives 250. A result of
        // 0 is raised to 1 and 1000 is lowered to 999, keeping the range 1 to 999.
        int num = (int)(Slider.transform.GetComponent<UISlider>().value * 1000);
        if (num == 0)
        {
            num = 1;
        }
        else if (num >= 1000)
        {
            num = 999;
        }

        priceLabel.text = (num * (simplePrice)).ToString();
        DesLabel.text = string.Format(LanguageMgr.getValue(150067), num * des);
        _transForm.GetComponent<UIInput>().value = num.ToString();

    }

    void getInputValue()
    {
        // Empty text is skipped so the field can be cleared while typing. A typed 0 is rewritten
        // to 1.
        if (BuyNumLabel.text != string.Empty)
        {
            int num = int.Parse(BuyNumLabel.text);

            if (num == 0)
            {
                num = 1;
                BuyNumLabel.text = "1";
            }

            priceLabel.text = (simplePrice * num).ToString();

            OnChangeNeedTicket(simplePrice * num);

            DesLabel.text = string.Format(LanguageMgr.getValue(150067), num * des);
            Slider.transform.GetComponent<UISlider>().value = ((float)num) / 1000.0f;
        }
    }

    bool pressed = false;
    float pressTime = 0;
    bool isClick = false;
    /// <summary>
    /// isAdd picks the direction used by click, and pressTime records when the press began in fixed
    /// time.
    /// </summary>
    bool isAdd = true;
    void FixedUpdate()
    {
        // Once a press has lasted over one second, pressed stays true and click runs every
        // FixedUpdate until OnReleased.
        if (isClick && Time.fixedTime - pressTime > 1.0f)
        {
            pressed = true;
        }
        if (pressed)
        {
            click();
        }
    }

    public void OnPressedAdd()
    {
        isAdd = true;
        pressTime = Time.fixedTime;
        isClick = true;
        // The immediate step makes a short tap change the quantity by exactly one.
        click();
    }

    public void OnPressedSub()
    {
        isAdd = false;
        isClick = true;
        pressTime = Time.fixedTime;
        click();
    }

    public void OnReleased()
    {
        pressed = false;
        isClick = false;
    }

    public int getBuyNUM()
    {
        int num = 1;

        string str = _transForm.GetComponent<UIInput>().value;
        // An empty input counts as a quantity of 1.
        if (str != string.Empty)
        {
            num = int.Parse(_transForm.GetComponent<UIInput>().value);
        }

        return num;
    }

    public void click()
    {
        if (isAdd)
        {
            addNum();
        }
        else
        {
            subNum();
        }
    }

}
