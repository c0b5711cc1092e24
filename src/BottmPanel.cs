/*
 * Controls the hall's bottom button bar: it slides two button containers off screen and back,
 * starts a fast room entry, opens the PK window, and shows a notice marker while the PvP room
 * status is 1. Awake captures the containers' starting positions so that showButtons can return
 * them exactly. The PvP handler is attached in Start and detached in OnDestroy, which keeps the
 * manager from calling a destroyed panel.
 */
using DG.Tweening;
using UnityEngine;

public class BottmPanel : MonoBehaviour
{
    public static BottmPanel instance;

    public GameObject btnShow;
    public GameObject btnHide;
    public GameObject btnFastEnterGame;
    public GameObject container1;
    public GameObject container2;
    public GameObject pkBtn;

    private Vector3 pos1;
    private Vector3 pos2;
    private UIWidget widget1;
    private UIWidget widget2;
    private GameObject pvpGameNotify;
    
    void Awake()
    {
        instance = this;
        // The bar starts expanded, so only the hide button is visible.
        btnShow.SetActive(false);
        pos1 = container1.transform.localPosition;
        pos2 = container2.transform.localPosition;
        widget1 = container1.transform.GetComponent<UIWidget>();
        widget2 = container2.transform.GetComponent<UIWidget>();

        pvpGameNotify = pkBtn.transform.Find("Notify").gameObject;

        UIEventListener.Get(btnHide).onClick = delegate(GameObject go)
        {
            hideButtons();
        };
        UIEventListener.Get(btnShow).onClick = delegate(GameObject go)
        {
            showButtons();
        };
        UIEventListener.Get(btnFastEnterGame).onClick = delegate(GameObject go)
        {
            enterGame();
        };
        UIEventListener.Get(pkBtn).onClick = delegate(GameObject go)
        {
            showPkWin();
        };
        refreshUI();
    }

    void Start()
    {
        Singleton<PvpManager>.instance.OnPvpStatusChange += onPvpStatusChange;
    }

    void OnDestroy()
    {
        Singleton<PvpManager>.instance.OnPvpStatusChange -= onPvpStatusChange;
    }

    /// <summary>
    /// Status 0 hides the marker and status 1 shows it; any other value leaves it unchanged.
    /// </summary>
    void onPvpStatusChange(FishStructs.protoRoomStatusNewRespone info)
    {
        if (info == null)
        {
            Debug.LogError("protoRoomStatusNewRespone, null data");
            return;
        }
        switch (info.status)
        { 
            case 0:
                pvpGameNotify.SetActive(false);
                break;
            case 1:
                pvpGameNotify.SetActive(true);
                break;
        }
    }   

    public void refreshUI()
    {
    }

    //显示按钮
    public void showButtons()
    {
        btnHide.SetActive(true);
        btnShow.SetActive(false);
        // Join runs the second move in parallel with the first, so both containers return over the
        // same 0.3 s.
        Sequence seq = DOTween.Sequence();
        seq.Append(container1.transform.DOLocalMove(pos1, 0.3f));
        seq.Join(container2.transform.DOLocalMove(pos2,0.3f));        
        // The bag reminder reappears only when the bag holds at least one item.
        if(Singleton<BagManager>.instance.listItem.Count > 0)
        {
            GuideManager.instance.showBagRemind(true);
        }
    }
    //隐藏按钮
    public void hideButtons()
    {
        btnHide.SetActive(false);
        btnShow.SetActive(true);    
        Sequence seq = DOTween.Sequence();
        // Each container moves 300 units past the point where it would sit just outside the screen
        // edge: container1 to the left and container2 downward.
        seq.Append(container1.transform.DOLocalMoveX(Global.TweenOutScreenEdge(ScreenEdge.Left, widget1.localSize.x, UIWidget.Pivot.Center).x - 300f, 0.3f));
        seq.Join(container2.transform.DOLocalMoveY(Global.TweenOutScreenEdge(ScreenEdge.Bottom, widget1.localSize.y, UIWidget.Pivot.Center).y - 300f, 0.3f));
        if (GuideManager.instance.remindBag.activeSelf)
        {
            GuideManager.instance.showBagRemind(false);
        }
    }

    //快速进入
    void enterGame()
    {
        // Fast entry is requested only while HallController's current window is Room.
        if(HallController.Instance.NowWin == HallSunWin.Room)
        {     
            Singleton<RoomManager>.instance._reqFastEnterRoom();
        }
    }

    //PK
    void showPkWin()
    {
        HallController.Instance.NowWin = HallSunWin.PK;
    }
}
