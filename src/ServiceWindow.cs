/*
 * Sets up customer-service controls from config values. The service button opens a configured URL,
 * the window shows two configured contact lines, and the close button hides the window together
 * with its dark backdrop.
 */
using System.Text;
using UnityEngine;

public class ServiceWindow : MonoBehaviour
{
    public static ServiceWindow instance;
    GameObject btnService;
    GameObject windowObj;
    GameObject btnClose;
    UILabel noteLabel;
    GameObject blackImg;
    bool isOpen = true;
    void Awake()
    {
        instance = this;

        btnService = transform.Find("BtnService").gameObject;
        windowObj = transform.Find("Window").gameObject;
        btnClose = transform.Find("Window/BtnClose").gameObject;

        noteLabel = transform.Find("Window/noteLabel").GetComponent<UILabel>();
        blackImg = transform.Find("blackImg").gameObject;

        // SERVICE_OPEN defaults to 1, so isOpen is true unless the config holds some other value.
        isOpen = CConfigManage.getInt("SERVICE_OPEN",1)==1?true:false;    //从服务器指定在线客服是否开启
        setQQNote();
        UIEventListener.Get(btnService).onClick = delegate(GameObject go)
        {
            OpenOnlineService();
        };
        UIEventListener.Get(btnClose).onClick = delegate(GameObject go)
        {
            showWindow(false);
        };
    }

    public void OpenOnlineService()
    {
        string urlNew = CConfigManage.getString("LIVE800_URL", string.Empty);
        // The URL defaults to an empty string when the key is absent.
        Application.OpenURL(urlNew);
    }

    public void showWindow(bool isShow)
    {
        blackImg.SetActive(isShow);
        windowObj.SetActive(isShow);
    }

    void setQQNote()
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(CConfigManage.getString("SERVICEQQ", string.Empty));
        // A blank line separates the two config lines in the note.
        sb.Append("\r\n\r\n");
        sb.Append(CConfigManage.getString("SERVICEQQGROUD", string.Empty));
        noteLabel.text = sb.ToString();
    }
}
