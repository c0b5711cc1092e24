// Stand-in for NGUI's UIScrollView and UIDragScrollView: a scroll view over its panel; nothing is dragged here,
// so ResetPosition only puts the content back at its start.
using UnityEngine;

public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
    }

    public Movement movement = Movement.Horizontal;
    public float momentumAmount = 35f;

    UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    public Vector3 currentMomentum { get; set; }

    public void ResetPosition()
    {
        currentMomentum = Vector3.zero;
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
