// Stand-in for NGUI's TweenTransform: tweens the object from one transform's place and scale to another's.
using UnityEngine;

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void OnUpdate(float factor)
    {
        if (from == null || to == null)
        {
            return;
        }
        transform.position = Lerp(from.position, to.position, factor);
        transform.localScale = Lerp(from.localScale, to.localScale, factor);
    }
}
