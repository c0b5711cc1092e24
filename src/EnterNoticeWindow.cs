/*
 * Shows a notice with zero, one or two buttons and sizes its background from the measured text
 * width. Awake finds the nodes and wires the buttons. Start saves the button positions and font
 * metrics that showMessage and CalculatePrintedSize later use, and a disconnect event hides the
 * notice. A confirm callback runs at most once per showMessage and is then cleared, while cancel
 * only hides.
 */
using UnityEngine;

public class EnterNoticeWindow : MonoBehaviour
{
    public static EnterNoticeWindow instance;
    GameObject gobjWindow;
    UILabel labelMessage;
    GameObject btnConfirm;
    GameObject btnCancel;
    UISprite imgBg;
    /// <summary>
    /// Set by showMessage only when buttons are shown, and cleared after it runs so that a second
    /// click cannot repeat it.
    /// </summary>
    NotifyBtnClick onClkConfirm;
    Vector3 pos1;
    Vector3 pos2;

    public delegate void NotifyBtnClick();

    public float pixelDensity = 1f;
    private void Awake()
    {
        instance = this;
        gobjWindow = transform.Find("Window").gameObject;
        labelMessage = gobjWindow.transform.Find("LabelMessage").GetComponent<UILabel>();
        btnConfirm = gobjWindow.transform.Find("BtnConfirm").gameObject;
        btnCancel = gobjWindow.transform.Find("BtnCancel").gameObject;
        imgBg = gobjWindow.transform.Find("ImgBg").GetComponent<UISprite>();

        UIEventListener.Get(btnConfirm).onClick = delegate(GameObject go)
        {
            _clkConfirm();
        };
        UIEventListener.Get(btnCancel).onClick = delegate(GameObject go)
        {
            _clkCancel();
        };
    }



    // Use this for initialization
    void Start()
    {
        // Saved before showMessage can centre the confirm button, so the two-button layout can put
        // both buttons back where they were.
        pos1 = btnConfirm.transform.localPosition;
        pos2 = btnCancel.transform.localPosition;

        bitmapFont = labelMessage.bitmapFont;
        dynamicFont = GameManager.instance.font;
        finalSize = labelMessage.fontSize;
        finalLineHeight = (float)labelMessage.fontSize;

        EventSystem.register((int)GlobalEvent.EVENT_ID.CONNECT_DISCONNECT, onDisconnect);
    }


    void onDisconnect(int id, object parm)
    {
        hideMessage();
    }
    void _clkConfirm()
    {
        hideMessage();
        if (onClkConfirm != null)
        {
            onClkConfirm();
            onClkConfirm = null;
        }
    }
    void _clkCancel()
    {
        hideMessage();
    }
    public void hideMessage()
    {
        if (gobjWindow != null)
        {
            gobjWindow.SetActive(false);
        }
    }
    public void showMessage(string msg, int btnCount = 0, NotifyBtnClick clkConfirm = null)
    {
        gobjWindow.SetActive(true);
        labelMessage.text = msg;
        
        // With no buttons the background is a fixed 700 wide, and any stored confirm callback is
        // left unchanged.
        if (btnCount == 0)
        {
            btnConfirm.SetActive(false);
            btnCancel.SetActive(false);
            imgBg.width = 700;
        }
        else
        {
            onClkConfirm = clkConfirm;
            btnConfirm.SetActive(true);
            if (btnCount == 1)
            {
                btnCancel.SetActive(false);

                // Measured widths below 300 are raised to 300, so one button gives a background at
                // least 450 wide; e.g. 420 of text gives 570.
                imgBg.width = (int)CalculatePrintedSize(msg).x + 150;
                btnConfirm.transform.localPosition = new Vector3(0, pos1.y, 0);
            }
            else
            {
                btnCancel.SetActive(true);

                // Two buttons add 350 instead, so the background is at least 650 wide.
                imgBg.width = (int)CalculatePrintedSize(msg).x + 350;
                btnConfirm.transform.localPosition = new Vector3(pos1.x, pos1.y, 0);
                btnCancel.transform.localPosition = new Vector3(pos2.x, pos2.y, 0);   
            }
        }

    }

    public int rectWidth = Mathf.Max(0, 1000000);


    CharacterInfo mTempChar;

    /// <summary>
    /// 计算文本尺寸
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    Vector2 CalculatePrintedSize(string text)
    {
        // Adds glyph advance, kerning and spacing for each character. A newline, or passing
        // rectWidth, starts a new line. x becomes the widest line and y the line count times
        // finalLineHeight. Null or empty text returns 300 by 0 after the clamp.
        Vector2 vector = Vector2.zero;

        if (!string.IsNullOrEmpty(text))
        {
            float widthMax = 0f;
            float heigth = 0f;
            float width = 0f;

            int sizeMax = text.Length;
            int _ch = 0;
            int _prev = 0;
            for (int i = 0; i < sizeMax; i++)
            {
                _ch = text[i];
                if (_ch == '\n')
                {
                    if (width > widthMax)
                    {
                        widthMax = width;
                    }
                    width = 0.0f;
                    heigth += finalLineHeight;
                }
                else if (_ch >= ' ')
                {
                    float glyphWidth = this.GetGlyphWidth(_ch, _prev);

                    // Characters without a glyph add no width and are not used as the previous
                    // character for kerning.
                    if (glyphWidth != 0.0f)
                    {
                        glyphWidth += finalSpacingX;

                        if (Mathf.RoundToInt(width + glyphWidth) > rectWidth)
                        {
                            if (width > widthMax)
                            {
                                widthMax = width - finalSpacingX;
                            }
                            width = glyphWidth;
                            heigth += finalLineHeight;
                        }
                        else
                        {
                            width += glyphWidth;
                        }
                        _prev = _ch;
                    }
                }
            }
            // The last line counts only if it is wider than every earlier line, and then it is
            // taken without its trailing spacing.
            vector.x = ((width <= widthMax) ? widthMax : (width - finalSpacingX));
            vector.y = heigth + finalLineHeight;

        }
        if (vector.x < 300)
        {
            vector.x = 300;
        }
        return vector;
    }

    /// <summary>
    /// Get the width of the specified character.
    /// </summary>

    float GetGlyphWidth(int ch, int prev)
    {
        // Without a bitmap font every width is 0, so any text measures as the 300 minimum.
        if (bitmapFont != null)
        {
            BMGlyph bmg = bitmapFont.bmFont.GetGlyph(ch);

            if (bmg != null)
            {
                // prev 0 marks that there is no earlier glyph, so the first character gets no
                // kerning.
                return (prev != 0) ? (bmg.advance + bmg.GetKerning(prev)) : bmg.advance;
            }
        }
        return 0f;
    }
    public UIFont bitmapFont;
    Font dynamicFont;
    public int finalSize;
    float finalLineHeight;
    float finalSpacingX;
    public FontStyle fontStyle;

}
