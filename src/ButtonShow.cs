/*
 * Slides a side button panel in and out with DOTween, swapping the show and hide buttons, and
 * wires the settings and shop buttons to hall windows.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonShow : SingletonMonoBehavior<ButtonShow> {
    public GameObject btnShow;
    public GameObject btnHide;
    public GameObject container;
    public GameObject btnSet;
    public GameObject btnRecharge;

    float x;

	void Start () {
        // The starting x is the closed position; showButtons moves the panel 90 units left of it,
        // so 400 becomes 310.
        x = transform.localPosition.x;
        btnHide.SetActive(false);

        UIEventListener.Get(btnSet).onClick = (GameObject go) =>
        {
            HallWindow.Instance.SetWin();
        };

        UIEventListener.Get(btnRecharge).onClick = (GameObject go) =>
        {
            HallWindow.Instance.ShopWin();
        };

        btnRecharge.SetActive(false);
	}

    public void showButtons()
    {
        btnHide.SetActive(true);
        btnShow.SetActive(false);

        Sequence sequence = DOTween.Sequence();
        sequence.Append(SC_Tween.DOLocalMoveX(gameObject.transform, x - 90, 0.3f));
    }

    public void hideButtons()
    {
        btnHide.SetActive(false);
        btnShow.SetActive(true);

        Sequence sequence = DOTween.Sequence();
        sequence.Append(SC_Tween.DOLocalMoveX(gameObject.transform, x, 0.3f));
    }

    /// <summary>
    /// Disabling resets the panel to hidden so it reopens closed.
    /// </summary>
    void OnDisable()
    {
        hideButtons();
    }
}
