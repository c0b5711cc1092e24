/*
 * UIScrollView that hooks its panel's clip-offset callback so each scroll calls show, which passes
 * the current clip offset and size to the child UIQWGrid.
 */
using UnityEngine;
using System.Collections;

public class UIQWScrollView : UIScrollView
{

	private Transform _mTrans;
	private UIPanel _mPanel;
	private UIQWGrid theGrid;

	public void OnEnable()
	{
		if (null == _mTrans)
		{
			init();
		}
	}


	private void init()
	{
		_mTrans = this.transform;
		theGrid = this.gameObject.GetComponentInChildren<UIQWGrid>();
		_mPanel = this.GetComponent<UIPanel>();
		if (null != _mPanel)
		{
			_mPanel.onClipOffsetFunc = show;
		}

        // 计算最少显示的行或列数
        // 一列或者一行的数量
        theGrid.minShowCount = Mathf.FloorToInt(_mPanel.clipRange.z / theGrid.cellWidth);
        // minShowCount becomes the larger of the columns and rows that fit the clip size, e.g. a
        // 600 by 300 clip with 100 by 100 cells gives 6.
        int tmp = Mathf.FloorToInt(_mPanel.clipRange.w / theGrid.cellHeight);
        // 哪个显示的数量更多用哪个
        if (tmp > theGrid.minShowCount)
            theGrid.minShowCount = tmp;
	}

	public void show()
	{
		if (null == theGrid || null == _mPanel)
		{
			init();
		}
		theGrid.showRect(new Rect(_mPanel.clipOffset.x, _mPanel.clipOffset.y, _mPanel.clipRange.z, _mPanel.clipRange.w));
	}

	public void delayShow()
	{
		// Coroutines cannot start on an inactive object, so nothing runs when hidden; otherwise
		// show runs at the end of the current frame.
		if (this.gameObject.activeInHierarchy)
		{
			StartCoroutine("showProc");
		}
	}

	IEnumerator showProc()
	{
		yield return new WaitForEndOfFrame();
		show();
	}
}
