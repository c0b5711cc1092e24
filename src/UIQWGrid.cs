/*
 * UIGrid that tracks its UICell children and drives their lazy content: Reposition rebuilds the
 * cell list, showRect asks each cell to show for a rectangle and then recycles content of cells
 * outside it, and release recycles all cells after a delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIQWGrid : UIGrid
{
	public GameObject cellObejct;
	public int curIndex = 0;
    public int minShowCount = 3; // 最小显示数量，好友3行，兑换商城1行

	private Transform myTrans;
    public List<UICell> _cellList = new List<UICell>();

    public GameObject getCellObject()
    {
        if (null == cellObejct)
        {
            return null;
        }
        return Singleton<ResourceManager>.instance.getObjectBypreb(cellObejct);
    }

    public override void Reposition()
    {
        base.Reposition();
        if (null == myTrans)
        {
            myTrans = this.transform;
        }
        // Rebuilt from the direct children after layout, so cells added or removed since the last
        // Reposition are only picked up here.
        _cellList.Clear();
        int n = myTrans.GetChildCount();
        for (int i = 0; i < n; i++)
        {
            Transform child = myTrans.GetChild(i);
            UICell cell = child.gameObject.GetComponent<UICell>();
            if (null != cell)
            {
                _cellList.Add(cell);
            }
        }
    }

    public void showRect(Rect rc)
    {
		int nShow = 0;
        int n = _cellList.Count;
        for (int i = 0; i < n; ++i)
        {
            UICell cell = _cellList[i];
			if (null != cell && cell.showRect(rc))
			{
				++nShow;
			}
        }
        // Hidden cells lose their content only until nShow - minShowCount of them are recycled;
        // e.g. with 5 visible cells and minShowCount 3, only the first two hidden cells holding
        // content are recycled, and with 3 or fewer visible none are.
        for (int i = 0; i < n; ++i)
        {
			if (nShow <= minShowCount)
			{
				break;
			}
            UICell cell = _cellList[i];
			if (null != cell && null != cell.cellObject)
			{
				if (cell.isShow)
				{
					continue;
				}
				cell.recycle();
				--nShow;
			}
        }
    }

    public void release(float waitTime = 0f)
    {
		StartCoroutine(releaseProc(waitTime));
    }

    IEnumerator releaseProc(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        // Recycles each cell's content but keeps the cells themselves and the list.
        int nCount = _cellList.Count;
        int n = 0;
        while (n < nCount)
        {
            UICell cell = _cellList[n];
            if (null != cell)
            {
                cell.recycle();
            }
            ++n;
        }
    }
}
