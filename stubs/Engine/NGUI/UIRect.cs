// Stand-in for NGUI's UIRect: the base of widgets and panels, holding alpha and the parent rect.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    Transform mTrans;

    public abstract float alpha { get; set; }

    public Transform cachedTransform
    {
        get
        {
            if (mTrans == null)
            {
                mTrans = transform;
            }
            return mTrans;
        }
    }

    // The nearest rect above this one in the hierarchy.
    public UIRect parent
    {
        get
        {
            for (Transform t = cachedTransform.parent; t != null; t = t.parent)
            {
                UIRect rect = t.GetComponent<UIRect>();
                if (rect != null)
                {
                    return rect;
                }
            }
            return null;
        }
    }
}
