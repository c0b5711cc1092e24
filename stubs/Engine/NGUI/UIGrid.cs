// Stand-in for NGUI's UIGrid: lays its active children out in name order, one cell per row.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    bool mReposition;

    // Lays the grid out on its next update.
    public bool repositionNow
    {
        set
        {
            if (value)
            {
                mReposition = true;
                enabled = true;
            }
        }
    }

    void Update()
    {
        if (mReposition)
        {
            mReposition = false;
            Reposition();
        }
    }

    public virtual void Reposition()
    {
        Transform myTrans = transform;
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < myTrans.childCount; ++i)
        {
            Transform t = myTrans.GetChild(i);
            if (t.gameObject.activeSelf)
            {
                list.Add(t);
            }
        }
        list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        for (int i = 0; i < list.Count; ++i)
        {
            list[i].localPosition = new Vector3(0f, -i * cellHeight, list[i].localPosition.z);
        }
    }
}
