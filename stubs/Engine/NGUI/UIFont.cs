// Stand-in for NGUI's UIFont, BMFont and BMGlyph: a bitmap font whose glyph data is not here, so it has no glyphs.
using UnityEngine;

public class UIFont : MonoBehaviour
{
    BMFont mFont = new BMFont();

    public BMFont bmFont
    {
        get { return mFont; }
    }
}

public class BMFont
{
    public BMGlyph GetGlyph(int index)
    {
        return null;
    }
}

public class BMGlyph
{
    public int advance;

    public int GetKerning(int previousChar)
    {
        return 0;
    }
}
