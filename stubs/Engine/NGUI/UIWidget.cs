// Stand-in for NGUI's UIWidget: colour, size, depth and pivot of a widget, kept as plain state (nothing is drawn).
using UnityEngine;

public class UIWidget : UIRect
{
    public enum Pivot
    {
        Left,
        Center,
        Right,
    }

    Color mColor = Color.white;
    int mWidth = 100;
    int mHeight = 100;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = value; }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = value; }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public int depth { get; set; }

    public Pivot pivot { get; set; }

    public virtual Texture mainTexture { get; set; }

    // The art that would give the widget its pixel size is not here, so the size stays as it is.
    public virtual void MakePixelPerfect()
    {
    }
}
