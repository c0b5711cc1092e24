/*
 * Shows a reward-claim popup with a remaining-count line and a description. Closing it either
 * hides it directly or first asks DonateManager to send the claim request. Awake caches the child
 * nodes and wires both buttons, and setReceiveAndDes fills the labels and opens the window only
 * while fewer than four claims are used.
 */
using UnityEngine;

public class DonateWindow : MonoBehaviour
{
	public static DonateWindow instance;
    GameObject labelTimes;  //内容文本
    GameObject labelDes;
    GameObject btnReceive; //领取按钮
    GameObject btnClose; //窗口关闭按钮
    GameObject goObjectWindow;
    bool is_receive = false;
	
    private void Awake() {
        instance = this;
        labelTimes = transform.Find("Window/LabelTimes").gameObject;
        labelDes = transform.Find("Window/LabelDes").gameObject;
        btnReceive = transform.Find("Window/BtnReceive").gameObject;
        btnClose = transform.Find("Window/BtnClose").gameObject;
        goObjectWindow = transform.Find("Window").gameObject;
        
        UIEventListener.Get(btnReceive).onClick = delegate(GameObject go) {
            receiveGold();
        };

        UIEventListener.Get(btnClose).onClick = delegate(GameObject go) {
            show(false);
        };
    }
    void receiveGold()
    {
        Singleton<DonateManager>.instance.reqReceiveRequest();
        // The window is hidden as soon as the request is sent, without waiting for any reply.
        show(false);
    }
    public void show(bool isShow) {
        if (isShow == true)
        {
            goObjectWindow.SetActive(true);
        }
        else
        {
            goObjectWindow.SetActive(false);  
        }
    }

    public void setReceiveAndDes(uint receive_times, string des)
    {
        // Example: receive_times 1 shows 3 remaining. At 4 or more the labels are left unchanged
        // and the window is not opened.
        if (((uint)receive_times < 4))
        {
            string times = ((uint)(4 - receive_times)).ToString();
            labelTimes.GetComponent<UILabel>().text = LanguageMgr.getValue(130002)+times+LanguageMgr.getValue(130003); 
            labelDes.GetComponent<UILabel>().text = LanguageMgr.getValue(130004)+ des + LanguageMgr.getValue(130005);
            show(true);
        }
        else
        {
            return;
        }
    }
}
