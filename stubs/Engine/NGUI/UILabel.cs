// Stand-in for NGUI's UILabel: the text and its look, plus languageId, this project's extension of the label.
using UnityEngine;

public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { mText = value ?? ""; }
    }

    public int fontSize { get; set; } = 16;

    public bool applyGradient { get; set; }

    public Color gradientTop { get; set; } = Color.white;

    public Color gradientBottom { get; set; } = Color.white;

    public UIFont bitmapFont { get; set; }

    public int languageId { get; set; }
}
