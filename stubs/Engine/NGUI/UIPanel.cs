// Stand-in for NGUI's UIPanel: the clip region and offset of a panel, plus onClipOffsetFunc, this project's
// extension that is called whenever the clip offset moves.
using System;
using UnityEngine;

public class UIPanel : UIRect
{
    float mAlpha = 1f;
    Vector2 mClipOffset;

    public Action onClipOffsetFunc;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value; }
    }

    // A scroll panel's region is set in its prefab; here every panel shows the whole screen.
    public Vector4 baseClipRegion { get; set; } = new Vector4(0f, 0f, Screen.width, Screen.height);

    public Vector4 clipRange
    {
        get { return baseClipRegion; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset.x != value.x || mClipOffset.y != value.y)
            {
                mClipOffset = value;
                if (onClipOffsetFunc != null)
                {
                    onClipOffsetFunc();
                }
            }
        }
    }
}
