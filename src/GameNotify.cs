/*
 * Manages in-game notifications: a grid of notification cells for new mail and game challenges, a
 * room notice window that closes itself after 20 seconds, and a mobile charge notice that hides
 * after 5 seconds. Each new cell goes through repositionGrid, which removes the oldest cell once
 * more than three are present and asks the UIGrid to lay out again. Disabling the object destroys
 * all cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameNotify : MonoBehaviour {
    public static GameNotify instance;
    public GameObject notifyCell;
    public GameObject window;
    public GameObject btnClose;
    public GameObject btnEnter;
    public UILabel notifyInfoLabel;
    public GameObject grid;
    public GameObject mobileCharge;

    private UILabel notifyLabel;
    
    public List<GameObject> gameNotifyBtnList = new List<GameObject>();
    public List<GameObject> mailNotifyBtnList = new List<GameObject>();

    /// <summary>
    /// Room requested when the enter button is clicked.
    /// </summary>
    public uint roomID = 0;

    void Awake()
    {
        instance = this;

        UIEventListener.Get(btnClose).onClick = (GameObject go) =>
        {
            clkClose();
        };

        UIEventListener.Get(btnEnter).onClick = (GameObject go) =>
        {
            clkEnter();
        };
    }

    void OnDisable()
    {
        // Cells are destroyed on disable, so the grid starts empty the next time it is shown.
        foreach(Transform child in grid.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void newMail(FishStructs.NewMailInfo mail)
    {
        GameObject tempGo = NGUITools.AddChild(grid, notifyCell);
        tempGo.transform.position = Vector3.zero;
        tempGo.GetComponent<NotifyCell>().setData(GameNotifyType.Mail, mail.mail_id);
        repositionGrid();
    }

    public void challengeGame(uint roomID,string text)
    {
        GameObject tempGo = NGUITools.AddChild(grid, notifyCell);
        tempGo.transform.position = Vector3.zero;
        tempGo.GetComponent<NotifyCell>().setData(GameNotifyType.Game, roomID,text);
        repositionGrid();
    }

    public void repositionGrid() 
    {
        cellNumCheck();
        grid.GetComponent<UIGrid>().repositionNow = true;
    }

    private void cellNumCheck()
    {
        // When more than three cells exist, the first child, which was added earliest, is
        // destroyed; only one is removed per call.
        if (grid.transform.childCount > 3)
        {
            Destroy(grid.transform.GetChild(0).gameObject);
        }
    }

    public void showRoomNotifyWin(string text)
    {
        window.SetActive(true);
        notifyInfoLabel.text = text;
        // Started by name so that clkClose can stop it by the same name before the 20 seconds
        // pass.
        StartCoroutine("hideWindow");
    }

    void clkClose()
    {
        StopCoroutine("hideWindow");
        window.SetActive(false);
    }

    void clkEnter()
    {
        Singleton<SceneManager>.instance.reqDesignRoomInfoRequest(roomID);
        clkClose();
    }

    IEnumerator hideWindow()
    {
        yield return new WaitForSeconds(20.00f);
        window.SetActive(false);
    }

    public void Show(bool bShow) {
        this.gameObject.SetActive(bShow);
    }

    public void showMobileChargeNotify(int gun_level, int dymic_score)
    {
        string _info = string.Empty;
        mobileCharge.SetActive(true);
        if (notifyLabel == null)
        {
            notifyLabel = mobileCharge.GetComponent<UILabel>();
        }

        // The score is multiplied by the gun level and divided by 10, so a score of 50 at level 20
        // gives 100.
        float temp_score = (System.Convert.ToSingle(dymic_score) * System.Convert.ToSingle(gun_level) / (10));

        _info = string.Format(LanguageMgr.getValue(130024), temp_score);
        notifyLabel.text = _info;
        // Also started by name so that hideMobileChargeNotify can cancel the 5-second hide.
        StartCoroutine("mobileChargeCardNotify");
    }

    private IEnumerator mobileChargeCardNotify()
    {
        yield return new WaitForSeconds(5.0f);
        mobileCharge.SetActive(false);
    }

    public void hideMobileChargeNotify()
    {
        StopCoroutine("mobileChargeCardNotify");
        mobileCharge.SetActive(false);
    }
}
