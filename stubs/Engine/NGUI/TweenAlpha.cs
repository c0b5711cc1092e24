// Stand-in for NGUI's TweenAlpha: tweens the alpha of the widget or panel on the object.
using UnityEngine;

/// <summary>
/// With no UIRect, the alpha only lands in a private field; NGUI's also drives a SpriteRenderer or
/// material.
/// </summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;
    float mAlpha = 1f;

    float value
    {
        get
        {
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
            }
            return mRect != null ? mRect.alpha : mAlpha;
        }
        set
        {
            mAlpha = value;
            if (mRect == null)
            {
                mRect = GetComponent<UIRect>();
            }
            if (mRect != null)
            {
                mRect.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor)
    {
        value = Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        if (duration <= 0f)
        {
            comp.Finish();
        }
        return comp;
    }
}
