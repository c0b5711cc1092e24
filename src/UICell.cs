/*
 * Lazily filled grid cell: on start it sizes itself to its UIQWGrid's cell dimensions with a
 * widget, a box collider and a drag-scroll component, and records its local rectangle. showRect
 * tests that rectangle against a visible area and creates the pooled content object when they
 * overlap; recycle returns the content to the pool.
 */
using UnityEngine;

public class UICell : MonoBehaviour
{
    private Transform mTrans;
    public object data;
    public UIQWGrid theGrid;
    public GameObject cellObject;
    private UIWidget theWidget;
    private Rect baseRc;
	public bool isShow;

    // Use this for initialization
    void Start()
    {
        init();
    }

    private void init()
    {
        if (null == theGrid)
        {
            if (null == mTrans)
            {
                mTrans = this.transform;
            }
            // Falls back to the parent's UIQWGrid when none was assigned.
            theGrid = mTrans.parent.gameObject.GetComponent<UIQWGrid>();
        }
        var com = gameObject.AddComponent<UIDragScrollView>();
        theWidget = gameObject.AddComponent<UIWidget>();
        theWidget.height = (int)theGrid.cellHeight;
        theWidget.width = (int)theGrid.cellWidth;
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = new Vector2(theGrid.cellWidth, theGrid.cellHeight);
        // baseRc is captured once here, so a cell moved after Start keeps testing against its
        // first position.
        baseRc = new Rect(theWidget.transform.localPosition.x, theWidget.transform.localPosition.y, theWidget.width, theWidget.height);
    }

    private void addCellObject()
    {
        mTrans = this.transform;
        int n = mTrans.GetChildCount();
        // Any existing child counts as content, so the grid's object is created only for an empty
        // cell.
        if (n > 0)
        {
            return;
        }
        // 创建子对象
        cellObject = theGrid.getCellObject();
        cellObject.transform.parent = mTrans;
        cellObject.transform.localPosition = Vector3.zero;
        cellObject.transform.localScale = Vector3.one;
        cellObject.SetActive(true);
    }

    public bool showRect(Rect rcShow)
    {
        // 刷新
        isShow = canShow(rcShow);
        if (isShow)
        {
            addCellObject();
        }
		return isShow;
    }

    public bool canShow(Rect rcShow)
    {
		if (baseRc.width <= 0 || baseRc.height <= 0)
		{ // 小于零
			return false;
		}
        if (baseRc.x > rcShow.x + rcShow.width)
        { // 在右边
            return false;
        }
        if (baseRc.x + baseRc.width < rcShow.x)
        { // 在左边
            return false;
        }
        // y is treated as the top edge with height extending downward. E.g. a cell at y=-100 with
        // height 80 spans -100 to -180; against rcShow.y 0 and height 150 it is visible, since
        // -180 is not above 0 and -100 is not below -150.
        if ((baseRc.y - baseRc.height) > rcShow.y)
        { // 更上方
            return false;
        }
        if (baseRc.y < (rcShow.y - rcShow.height))
        { // 更下方
            return false;
        }
        return true;
    }

    public void recycle()
    {
        if (null != cellObject)
        {
			ResourceManager.recycle(cellObject);
            cellObject = null;
			isShow = false;
        }
    }
}
