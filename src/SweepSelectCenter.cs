/*
 * Every 0.2 s it finds the child of this object nearest the centre of the enclosing scroll view's
 * clip area and enlarges it through ScaleChange, returning the other children to normal size. The
 * scroll view is looked up once in the parents; if there is none, the component disables itself.
 */
using UnityEngine;

//滑动选择物体，调整大小与浮动
public class SweepSelectCenter : MonoBehaviour
{
    UIScrollView mScrollView;
    GameObject mCenteredObject;
    
	// Use this for initialization
	void Start ()
    {
        InvokeRepeating("CenterOn", 0, 0.2f);
	}


    //筛选显示物体
    void CenterOn()
    {
        if (mScrollView == null)
        {
            mScrollView = NGUITools.FindInParents<UIScrollView>(gameObject);

            if (mScrollView == null)
            {
                enabled = false;
                return;
            }
        }

        if (mScrollView.panel == null)
        {
            return;
        }

        // 5.7 调整滑动
        Vector4 clip = mScrollView.panel.baseClipRegion;
        Transform trans1 = mScrollView.panel.cachedTransform;
        Vector3 panelCenter = trans1.localPosition;

        panelCenter.x += clip.x;
        panelCenter.y += clip.y;
        panelCenter = trans1.parent.TransformPoint(panelCenter);
        // The target point is shifted against the current momentum: with momentum (2,0,0) and
        // momentumAmount 10, it moves 2 units along negative x. Momentum is then cleared on every
        // tick.
        Vector3 momentumCenter = panelCenter - mScrollView.currentMomentum * (mScrollView.momentumAmount * 0.1f);
        mScrollView.currentMomentum = Vector3.zero;

        // 5.7 遍历物体选择中心物体
        float min = float.MaxValue;
        Transform trans2 = null;

        Transform myTrans = transform;

        for (int i = 0, imax = myTrans.childCount; i < imax; ++i)
        {
            Transform ts = myTrans.GetChild(i);
            // Squared distance ranks the children the same way distance does, without a square
            // root.
            float sqrDist = Vector3.SqrMagnitude(ts.position - momentumCenter);

            ScaleChange sc = ts.GetComponent<ScaleChange>();
            if(sc)
            {
                // Every child is reset first, so only the nearest one ends up enlarged.
                sc.ChangeScale(false);
            }
            
            if (sqrDist < min)
            {
                min = sqrDist;
                trans2 = ts;
            }
        }

        if (trans2 != null)
        {
            if ((mCenteredObject != null && 
                mCenteredObject.GetInstanceID() != trans2.gameObject.GetInstanceID()) 
                || mCenteredObject == null)
            {
                mCenteredObject = trans2.gameObject;
            }

            if (mCenteredObject == null)
            {
                return;
            }
            ScaleChange sc = trans2.GetComponent<ScaleChange>();
            if (sc)
            {
                sc.ChangeScale(true);
            }
        }
    }
}
