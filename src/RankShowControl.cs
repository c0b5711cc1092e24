/*
 * Slides the panel between its starting x and 224 units to the left each time its hide button is
 * clicked, tweening over 0.3 seconds and setting the button's rotation to match. OnEnable resets
 * the panel to the shown state at the local origin.
 */
using UnityEngine;
using DG.Tweening;

public class RankShowControl : MonoBehaviour {

    GameObject button;
    
    float x;
    bool bShow = true;

    void Awake()
    {
        button = transform.Find("HideWinButton").gameObject;
        // The shown x is read once, from the position at Awake.
        x = transform.localPosition.x;
        UIEventListener.Get(button).onClick = delegate(GameObject go) 
        {
            onButtonClick();
        };
    }

    void OnEnable()
    {
        button.transform.localRotation = new Quaternion(0, 180, 0, 0);
        transform.localPosition = new Vector3(0, 0, 0);
        bShow = true;
    }

    void onButtonClick()
    {
        bShow = !bShow;
        if (bShow)
        {
            button.transform.localRotation = new Quaternion(0, 180, 0, 0);
            Sequence mySequence = DOTween.Sequence();
            mySequence.Append(gameObject.transform.DOLocalMoveX(x, 0.3f));

        }
        else
        {
            button.transform.localRotation = new Quaternion(0, 0, 0, 0);
            Sequence mySequence = DOTween.Sequence();
            mySequence.Append(gameObject.transform.DOLocalMoveX(x - 224, 0.3f));
        }
    }
}
