/*
 * Shows a tutorial overlay with a highlight circle, a pointer and a note, optionally over a copy
 * of a target object whose original is hidden meanwhile. setGuide places everything and stores the
 * step and a callback. Clicking the circle runs the callback and then hides the overlay, while
 * clicking the step label hides it without the callback. hide saves the step to PlayerPrefs, shows
 * the original again and destroys the copy.
 */
using UnityEngine;

public class NewerGuide : MonoBehaviour
{
    public delegate void func();
    private func _callBack;

    public static NewerGuide instance;
    public GameObject goWindow;
    GameObject currentObject;
    public GameObject director;
    public GameObject circle;
    public GameObject content;

    GameObject copyObject;
    UILabel contentLabel;
    UILabel stepLabel;

    int _step;
    void Awake()
    {
        instance = this;
        contentLabel = content.transform.FindChild("contentLabel").GetComponent<UILabel>();
        stepLabel = content.transform.FindChild("stepLabel").GetComponent<UILabel>();
        UIEventListener.Get(circle).onClick = delegate(GameObject go)
        {
            stepGuide();
        };
        UIEventListener.Get(stepLabel.gameObject).onClick = delegate(GameObject go)
        {
            hide();
        };
    }

    public void setGuide(Vector3 pos1, Vector3 pos2, Vector3 pos3, string note, int step, func callBack = null, GameObject targeObject = null)
    {
        // When Global.GuideFlag is off nothing is shown, and any earlier callback stays stored.
        if (!Global.GuideFlag)
            return;
        goWindow.SetActive(true);
        init();
        if (targeObject != null)
        {
            currentObject = targeObject;

            // Where it has a sprite, the copy is drawn at depth 4. It is placed at pos1 in the
            // window's space, and its collider is turned off so it does not take clicks.
            copyObject = (GameObject)GameObject.Instantiate(targeObject);
            if (copyObject.transform.GetComponent<UISprite>() != null)
            {
                copyObject.transform.GetComponent<UISprite>().depth = 4;
            }
            copyObject.transform.parent = goWindow.transform;
            copyObject.transform.localScale = new Vector3(1, 1, 1);
            copyObject.transform.localPosition = pos1;

            if (copyObject.transform.GetComponent<Collider>() != null)
            {
                copyObject.transform.GetComponent<Collider>().enabled = false;
            }
            targeObject.SetActive(false);
        }
        _step = step;

        contentLabel.text = note;
        setPos(pos1, pos2, pos3);
        _callBack = callBack;
    }

    void setPos(Vector3 pos1, Vector3 pos2, Vector3 pos3)
    {
        circle.transform.localPosition = pos1;
        // The pointer is moved only while it is active. init hides it once the saved step reaches
        // the gift step.
        if (director.activeSelf == true)
        {
            director.transform.localPosition = pos2;
        }
        content.transform.localPosition = pos3;
    }

    public void stepGuide()
    {
        if (_callBack != null)
        {
            _callBack();
        }
        hide();
    }
    public void hide()
    {
        // A step of 0 is never saved, so earlier progress is kept.
        if (_step != 0)
        {
            PlayerPrefs.SetInt("step", _step);
        }
        goWindow.SetActive(false);
        if (currentObject != null)
        {
            currentObject.SetActive(true);
        }
        Destroy(copyObject);
    }
    void init() {
        if (PlayerPrefs.GetInt("step", 0) >= (int)Global.GUIDE_STEP.GIFT)
        {
            director.SetActive(false);
        }
    }
}
