/*
 * Shows small text tips in three ways: hold-to-show tips bound by showTips, tap tips bound by
 * showTipOnClicked that vanish after showTime, and a shared detail window placed beside a target
 * by showRewardDetailWin. Press and tap tips are clones of the hidden Window/Tips template,
 * parented under the target object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TipsPanel : MonoBehaviour
{
    private GameObject window;
    private GameObject lastGameObject;
    private GameObject tips;
    /// <summary>
    /// The message for each object registered with showTips, read when that object is pressed.
    /// </summary>
    private Dictionary<GameObject, string> _msgDic;
    private UILabel messageLabel;
    private static TipsPanel _instance;
    public static TipsPanel Instance
    {
        get { return _instance; }
    }
    private float showTime = 1.2f;
    void Awake()
    {
        _instance = this;
        window = this.transform.Find("Window").gameObject;
	    tips= this.transform.Find("Window/Tips").gameObject;
		messageLabel= this.transform.Find("Window/Tips/Label").GetComponent<UILabel>();
        _msgDic = new Dictionary<GameObject, string>();
    }
    /// <summary>
    /// Coroutines stop when this component is disabled, so the pending window close and tip removal
    /// would never run. This method hides the window and destroys the latest tap tip itself.
    /// </summary>
    void OnDisable()
    {
        stopTip();
        if (lastGameObject != null)
            GameObject.Destroy(lastGameObject);
    }

    /// <summary>
    /// 显示按住的tip
    /// </summary>
    /// <param name="go"></param>
    /// <param name="msg"></param>
    public void showTips(GameObject go = null, string msg="")
    {
        if (go != null)
        {
            // Sets rather than adds the press handler, so any earlier onPress on that object is
            // replaced; registering again only updates the message.
            UIEventListener.Get(go).onPress = _showTips;

            if (!_msgDic.ContainsKey(go))
            {
                _msgDic.Add(go, msg);
            }
            else
            {
                _msgDic[go] = msg;
            }
        }
    }

    private void _showTips(GameObject go, bool state)
    {
        if(state)
        {
            Vector3 pos = go.transform.localPosition;
            GameObject obj = GameObject.Instantiate(tips) as GameObject;
            obj.SetActive(true);
            obj.name = "Tip";
            obj.transform.parent = go.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localPosition = new Vector3(100, 50, 0);
            UILabel label = obj.transform.Find("Label").GetComponent<UILabel>();
            label.text = _msgDic[go];
        }
        else
        {
            // Release removes the child named Tip that the press created.
            GameObject obj = go.transform.Find("Tip").gameObject;
            GameObject.Destroy(obj);
        }
    }


    public void showRewardDetailWin(Transform go, string text)
    {
        StopCoroutine("closeWin");
        window.SetActive(true);
        // The window sits 90 to the right of and 40 above the target's local position. Restarting
        // closeWin by name means repeated calls keep it open for a full showTime after the last
        // one.
        window.transform.localPosition = new Vector3(go.localPosition.x + 90, go.localPosition.y + 40, 0);
        messageLabel.text = text;
        StartCoroutine("closeWin");
    }
    IEnumerator closeWin() 
    {
        yield return new WaitForSeconds(showTime);
        window.SetActive(false);
    }

    /// <summary>
    /// 点击图标，显示对应的tips消息
    /// </summary>
    /// <param name="go"></param>
    /// <param name="msg"></param>
    public void showTipOnClicked(GameObject gameObject = null, string msg = "")
    {
        if (gameObject != null)
        {
            UIEventListener.Get(gameObject).onClick = (go) => { onTipClicked(gameObject, msg); };
        }
    }

    private void onTipClicked(GameObject gameObject, string msg)
    {
        // Only one tap tip exists at a time: the previous one is destroyed before a new one is
        // made, and closeTip removes this one after 1.2 seconds unless it is already gone.
        if (lastGameObject != null)
        {
            GameObject.Destroy(lastGameObject);
        }
        Vector3 pos = gameObject.transform.localPosition;
        GameObject obj = GameObject.Instantiate(tips) as GameObject;
        obj.SetActive(true);
        obj.name = "Tip";
        obj.transform.parent = gameObject.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localRotation = Quaternion.identity;
        obj.transform.localPosition = new Vector3(100, 25, 0);
        UILabel label = obj.transform.Find("Label").GetComponent<UILabel>();
        label.text = msg;
        lastGameObject = obj;
        StartCoroutine(closeTip(obj));
    }

    IEnumerator closeTip(GameObject gameObject)
    {
        yield return new WaitForSeconds(showTime);
        if(gameObject!=null)
            GameObject.Destroy(gameObject);
    }
    private void stopTip()
    {
        StopCoroutine("closeWin");
        window.SetActive(false);
    }

}
