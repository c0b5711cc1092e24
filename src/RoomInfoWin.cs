/*
 * Holds the room info window and the room shown in it. updateRoonInfo stores the room, which Rank
 * reads when enabled, and passes it to ChRoomInfo. showPanel toggles only the Window child, so
 * this object and its data stay available while the window is hidden.
 */
using UnityEngine;

public class RoomInfoWin : MonoBehaviour
{
    private GameObject closeButton;

    private GameObject window;

    public UIToggle roomInfoToggle;
    public ChRoomInfo roomInfoScript;
    public RuleInfo ruleInfoScript;
    public UILabel roomNameLabel;
    public UILabel timeLabel;

    [HideInInspector]
    public FishStructs.RoomListData roomData;

    [HideInInspector]
    public static RoomInfoWin instance;

    void Awake()
    {
        instance = this;

    	window = transform.Find("Window").gameObject;

        closeButton = transform.Find("Window/BtnClose").gameObject;
        UIEventListener.Get(closeButton).onClick = delegate(GameObject go)
        {
            clkClose();
        };
    }

    //传进房间数据，更新界面
    public void updateRoonInfo(FishStructs.RoomListData roomData)
    {
        this.roomData = roomData;
        roomInfoScript.updateUI(roomData);
        
        roomNameLabel.text = roomData.room_name;        //更新房间名
    }

    void clkClose()
    {
        showPanel(false);
    }
    
    public void showPanel(bool bShow)
    {
        // The toggle is set on every show or hide, so the room info tab is selected when the
        // window next appears.
        roomInfoToggle.value = true;
        window.SetActive(bShow);
    }
}
