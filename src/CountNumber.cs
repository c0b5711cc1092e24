/*
 * Runs an on-screen countdown. init records the start count and the wall-clock start time, and
 * each frame Update works out the whole seconds left and passes them to showNumber. showNumber
 * splits the value into tens and units and picks either the two-digit child or the one-digit
 * child. It then assigns digit sprites from NumberSprites and plays a DOTween scale pulse. The
 * static Instance returns the component that woke last, and disabling the object clears Count and
 * the isPower flag on GameManager.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class CountNumber : MonoBehaviour {

    public int Count;
	private GameObject Number1;
	private GameObject Number0;
    private bool isRotate = false;

    private float _leftSecond = 0f;
    /// <summary>
    /// Assigned in Awake, so Instance is null until some CountNumber has woken, and later ones
    /// replace earlier ones.
    /// </summary>
    private static CountNumber instance = null;
    private Transform _transform;
    private int shownNumber = 0;
    private bool isComplete = false;
    private DateTime startTime = DateTime.Now;
    public float NumBig = 3f;
    public float NumBigTime = 0.1f;
    public float NumNormal = 1.5f;
    public float NumNormalTime = 0.2f;

    public static CountNumber Instance {
        get {
            return instance;
        }
    }

    private void Awake() {
        instance = this;
        _transform = transform;
        // Both children, Number1 and Number0, must exist under this transform; Find returns null
        // otherwise and reading .gameObject then throws.
        Number1 = _transform.Find("Number1").gameObject;
        Number0 = _transform.Find("Number0").gameObject;
    }

    void Update() {
        if (!isComplete) {
            return;
        }
        // The value drawn is the one computed on the previous frame, then _leftSecond is
        // recomputed from elapsed whole seconds: with count 10 and 3.7 s elapsed, (int)3.7 is 3,
        // so 7 is left. The value reaches -1 once Count+1 seconds have passed, and Update then
        // stops.
        if (_leftSecond >= 0f) {
            showNumber((int)_leftSecond);
            _leftSecond = Count - (int)(DateTime.Now - startTime).TotalSeconds;
        } else {
            isComplete = false;
        }
    }

    /// <summary>
    /// 设置倒计时数字
    /// </summary>
    /// <param name="count">Count.</param>
    /// <param name="Rotate">If set to <c>true</c> is rotate.</param>
    public void init(int count = 10, bool Rotate = false) {
        Count = count;
        _leftSecond = count;
        isRotate = Rotate;
        isComplete = true;
        // The start time is taken here, so calling init again restarts the countdown from the new
        // count.
        startTime = DateTime.Now;
    }

    /// <summary>
    /// 设置显示数字
    /// </summary>
    /// <param name="Number">Number.</param>
    private void showNumber(int Number) {
        // shownNumber starts at 0, so a countdown that reaches 0 without first showing another
        // value never redraws; the pulse also fires only when the displayed second changes.
        if (Number == shownNumber) {
            return;
        }
        shownNumber = Number;

        int[] NumberList = getNumberList(Number);
        // A nonzero tens digit selects the two-digit object. For 12 the list is [2,1]: child
        // number0 gets the 1 and child number1 gets the 2. Values 0 to 9 use Number0 alone.
        if (NumberList[1]!=0)
        {
            activeNumber(true);
			GameObject tempNum0dit = Number1.transform.Find("number0").gameObject;
			GameObject tempNum1dit = Number1.transform.Find("number1").gameObject;
            if (isRotate)
            {
				// A zero-duration tween sets the 180-degree z rotation at once.
				Number1.transform.DOLocalRotate(new Vector3(0, 0, 180), 0);
            }
			setNumber(tempNum0dit, NumberList[1]);
			setNumber(tempNum1dit, NumberList[0]);
        }
        else
        {
            activeNumber(false);
			GameObject tempNum0dit = Number0.transform.Find("number0").gameObject;
            if (isRotate)
            {
				Number0.transform.DOLocalRotate(new Vector3(0, 0, 180), 0);
            }
			setNumber(tempNum0dit, NumberList[0]);
        }

        // With the default fields the pulse scales to 3 over 0.1 s, then settles to 1.5 over 0.2
        // s.
        Sequence m_Sequence = DOTween.Sequence();
        m_Sequence.Append(_transform.DOScale(NumBig, NumBigTime));
        m_Sequence.Append(_transform.DOScale(NumNormal, NumNormalTime));
    }

    /// <summary>
    /// 激活正确的number obj
    /// </summary>
    /// <param name="status">If set to <c>true</c> status.</param>
    private void activeNumber(bool status) {
        Number1.SetActive(status);
        Number0.SetActive(!status);
    }

    /// <summary>
    /// 批量设置数字
    /// </summary>
    /// <param name="number">Number.</param>
    /// <param name="count">Count.</param>
    void setNumber(GameObject number,int count) {
        SpriteRenderer spriteI = number.transform.GetComponent<SpriteRenderer>();
        spriteI.sprite = NumberSprites.Instance.GetSpriteByNum(count);
    }

    /// <summary>
    /// 将数字逐位拆分并添加到数组中
    /// </summary>
    /// <returns>The number list.</returns>
    /// <param name="Number">Number.</param>
    private int[] getNumberList(int Number) {
        // Index 0 holds the units and index 1 holds everything above them, so 123 gives [3,12].
        int[] NumberList = new int[2];
        int s = Number / 10;
        int g = Number % 10;
        NumberList[1] = s;
        NumberList[0] = g;
        return NumberList;
    }

    private void OnDisable()
    {
        GameManager.instance.isPower = false;
        Count = 0;
    }
}
