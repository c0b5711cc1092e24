/*
 * Handles the user agreement on the login screen: an agree tick that OnEnable resets to agreed,
 * and a detail window that pages through agreement text from DataManager, one page per list entry.
 * Opening or closing the detail window goes back to the first page. The prev and next buttons move
 * between the first and last entry and refresh the text and the page counter together.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 登陆界面上的用户协议部分
/// </summary>
public class LisencePanel : MonoBehaviour
{
    public static LisencePanel instance;

    public delegate void OnLisenceCheckBoxClickDelegate(bool bAgree);
    public event OnLisenceCheckBoxClickDelegate OnCheckBoxClick;

    /// <summary>
    /// 用户协议详情窗口的父节点
    /// </summary>
    public GameObject goLisenceDetailWin;
    /// <summary>
    /// 同意用户协议前的复选框父节点
    /// </summary>
    public GameObject goCheckBox;
    /// <summary>
    /// 用户协议详情窗口的关闭按钮节点
    /// </summary>
    public GameObject goBtnClose;
    /// <summary>
    /// 详情窗口上的背景框
    /// </summary>
    public GameObject goTickBg;
    /// <summary>
    /// 用户协议的勾
    /// </summary>
    public GameObject goTick;
    /// <summary>
    /// 显示用户协议按钮
    /// </summary>
    public GameObject goShowLisence;
    /// <summary>
    /// 用户协议翻上一页的按钮节点
    /// </summary>
    public GameObject goShowPrevPage;
    /// <summary>
    /// 用户协议翻下一页的按钮节点
    /// </summary>
    public GameObject goShowNextPage;
    /// <summary>
    /// 用户协议的文本内容
    /// </summary>
    public UILabel labelLisenceDetail;
    /// <summary>
    /// 标注用户协议的页数
    /// </summary>
    public UILabel labelPage;
    /// <summary>
    /// 显示用户协议的按钮
    /// </summary>
    public GameObject goLisenceButton;

    //用户协议的scrollview
    private UIScrollView _scrollView;

    /// <summary>
    /// 用户协议的总页数
    /// </summary>
    private int _totalPage = 1;
    /// <summary>
    /// 用户协议当前显示的页数
    /// </summary>
    private int _currentPage = 1;
    /// <summary>
    /// 是否同意用户协议
    /// </summary>
    private bool _lisenceAgreed = true;

    /// <summary>
    /// 用户协议的文本内容列表
    /// </summary>
    private List<string> _lisenceTextList;
    /// <summary>
    /// 是否同意用户协议
    /// </summary>
    public bool IsLisenceAgreed
    {
        get { return _lisenceAgreed; }
        // Only the tick click and OnEnable change agreement, through this private setter.
        private set { _lisenceAgreed = value; }
    }

    private void Awake()
    {
        instance = this;
        _scrollView = transform.Find("LisenceDetailWin/Scroll View").GetComponent<UIScrollView>();

        UIEventListener.Get(goBtnClose).onClick = (GameObject go) =>
        {
            _showLisenceDetailWin(false);
        };

        UIEventListener.Get(goShowLisence).onClick = (GameObject go) =>
        {
            _showLisenceDetailWin(true);
        };

        UIEventListener.Get(goTickBg).onClick = (GameObject go) =>
        {
            _onTickClick();
        };

        UIEventListener.Get(goShowPrevPage).onClick = (GameObject go) =>
        {
            _onPrevPageClick();
        };

        UIEventListener.Get(goShowNextPage).onClick = (GameObject go) =>
        {
            _onNextPageClick();
        };

        UIEventListener.Get(goLisenceButton).onClick = (GameObject go) =>
        {
            _showLisenceDetailWin(true);
        };
    }

    /// <summary>
    /// Each time the panel becomes active, agreement is set back to true, the tick is shown and the
    /// scroll view returns to the top.
    /// </summary>
    void OnEnable()
    {
        IsLisenceAgreed = true;
        goTick.SetActive(true);
        _scrollView.ResetPosition();
    }

    public void Show(bool bShow)
    {
        goCheckBox.SetActive(false);
    }

    /// <summary>
    /// 显示或者关闭用户协议详情界面窗口
    /// </summary>
    /// <param name="bShow"></param>
    private void _showLisenceDetailWin(bool bShow)
    {
        // 初始化用户协议信息（只要显示过用户协议详情窗口以后就算初始化）
        if (_lisenceTextList == null)
        {
            // Fetched once, on the first open or close, and kept for later pages. Its count fixes
            // the page total.
            _lisenceTextList = Singleton<DataManager>.instance.getLisenceTextList();
            _totalPage = _lisenceTextList.Count;
        }
        // Every open or close returns to the first page, since the page index here is zero-based.
        _currentPage = 0;

        _setText();
        _setPage();

        // Text and page label are set before the window is shown or hidden, so it opens already
        // filled.
        goLisenceDetailWin.SetActive(bShow);
    }

    /// <summary>
    /// 设置用户协议的文本
    /// </summary>
    private void _setText()
    {
        // The scroll is reset before the text is swapped, so each page starts at its top.
        _scrollView.ResetPosition();
        labelLisenceDetail.text = _lisenceTextList[_currentPage];
    }

    /// <summary>
    /// 设置用户协议的当前页数
    /// </summary>
    private void _setPage()
    {
        // Shown one-based: with three pages, index 0 reads "1/3".
        labelPage.text = (_currentPage + 1) + "/" + _totalPage;
    }

    /// <summary>
    /// 改变是否同意用户协议
    /// </summary>
    private void _onTickClick()
    {
        IsLisenceAgreed = !IsLisenceAgreed;
        goTick.SetActive(IsLisenceAgreed);
    }

    /// <summary>
    /// 用户协议翻下一页的响应函数
    /// </summary>
    private void _onNextPageClick()
    {
        // Example: with 3 pages the index stops at 2, and further clicks do nothing.
        if (_currentPage < _totalPage - 1)
        {
            _currentPage++;
            _setText();
            _setPage();
        }
    }

    /// <summary>
    /// 用户协议翻上一页的响应函数
    /// </summary>
    private void _onPrevPageClick()
    {
        // Stops at index 0, and further clicks do nothing.
        if (_currentPage > 0)
        {
            _currentPage--;
            _setText();
            _setPage();
        }
    }
}
