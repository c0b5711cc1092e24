/*
 * Runs a 60-second countdown window that, on reaching zero, asks to leave the game and returns the
 * hall to the room list. Show starts or stops the timer, and Update refreshes the label every 20
 * frames from the elapsed time. Awake lays out the labels one way for en_US and another way for
 * every other language.
 */
using UnityEngine;
using I2.Loc;
using System.Text;

public class CountDownWindow : MonoBehaviour {
    private float starttime;
    private bool isComplete = false;

    public UILabel timeLabel;
    public Transform timeParent;
    private static CountDownWindow instance;
    int countDownTimeLength = 60;
    StringBuilder _showText = new StringBuilder();

    public static CountDownWindow Instance
    {
        get { return instance; }
    }
    void Awake()
    {
        instance = this;
        // Any language other than en_US gets this layout, with the time label at x 68.9 and Label1
        // at -256.
        if (LanguageManager.CurrentLanguage != "en_US")
        {
            if (timeLabel != null)
            {
                timeLabel.transform.localPosition = new Vector3(68.9f, 3, 0);
                if (timeLabel.parent != null)
                {
                    Transform tNode = timeLabel.parent.transform.FindChild("Label1");
                    if (tNode != null)
                    {
                        tNode.transform.localPosition = new Vector3(-256, 3, 0);
                    }
                }
            }
        }
        else
        {
            if (timeLabel != null)
            {
                timeLabel.transform.localPosition = new Vector3(515, 3, 0);
                if (timeLabel.parent != null)
                {
                    Transform tNode = timeLabel.parent.transform.FindChild("Label1");
                    if (tNode != null)
                    {
                        tNode.transform.localPosition = new Vector3(-40, 3, 0);
                    }
                }
            }
        }
    }

    public void Show(bool visible)
    {
        if (visible)
        {
            // Showing a window that is already active returns early, so the start time is not
            // reset.
            if (this.gameObject.activeInHierarchy)
            {
                return;
            }

            NotifyWindow.instance.hideMessage();
            starttime = Time.time;
            isComplete = false;
        }
        else
        {
            isComplete = true;
        }

        this.gameObject.SetActive(visible);
    }

    void Update()
    {
        if (isComplete) return;

        // Elapsed whole seconds are subtracted from 60: a start at 10.0 and a current time of 25.7
        // give 60 - 15 = 45.
        if (Time.frameCount % 20 == 0) 
        {
            SetTimeShow(countDownTimeLength - (int)(Time.time - starttime));
        }
    }

	void SetTimeShow(int time)
	{
        if(time <= 0)
        {
            Singleton<SceneManager>.instance.reqLeaveGame();
            MainApp.Instance.SetHallSubState(HallSubState.RoomList);
            this.gameObject.SetActive(false);
            isComplete = true;
        }
        // Setting Length to zero reuses the builder instead of allocating new text on each
        // refresh.
        _showText.Length = 0;
        _showText.AppendFormat("{0}" + LanguageMgr.getValue(130023), time);
        timeLabel.text = _showText.ToString();
	}
}
