/*
 * Shows a waiting overlay that, given a positive time, closes itself after that many seconds and
 * runs a callback first. Update runs only while the overlay is shown, and hide clears the timer
 * and the callback.
 */
using UnityEngine;

public class WaitWindow : MonoBehaviour
{
    public static WaitWindow instance;
    public delegate void func();
    func _callback;
    GameObject goWindow;
    private float _StartTime;
    private float _waitTime;
    bool _showflg = false;
    bool isShow
    {
        get
        {
            return _showflg;
        }
        set
        {
            _showflg = value;
        }
    }

    void Awake()
    {
        instance = this;
        goWindow = transform.Find("Window").gameObject;
    }

    void Update()
    {
        if (!isShow)
        {
            return;
        }
        // A time of 0 means no timeout, so the window stays until hide is called. Example: time 5
        // at Time.time 10 fires on the first frame at or after 15.
        if ((_waitTime > 0) && (Time.time - _StartTime >= _waitTime))
        {
            if (_callback != null)
            {
                _callback();
            }
            hide();
        }
    }


    public void showWaitWindow(float time = 0, func callback = null)
    {
        _StartTime = Time.time;
        _callback = callback;
        _waitTime = time;
        show(true);
    }
    public void hide()
    {
        clear();
        show(false);
    }
    void clear()
    {
        _StartTime = 0;
        _waitTime = 0;
        _callback = null;
    }
    void show(bool flag)
    {
        if (goWindow != null)
        {
            goWindow.SetActive(flag);
            isShow = flag;
        }
        else
        {
            // Without a window node the state stays hidden, while the component is still toggled.
            isShow = false;
        }
        enabled = flag;
    }
}
