/*
 * Controls the challenge room panel. Show opens or closes it with its ShowAnimation and switches
 * the hall sub state, and the info window is hidden on both paths. selectedRoom holds the list
 * cell last clicked. showRoomInfoWin and refreshRoomInfo pass room data to RoomInfoWin;
 * refreshRoomInfo uses the cell's stored data after the list is refreshed.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChallengeRoomPanel : MonoBehaviour
{
    public static ChallengeRoomPanel instance;

    private List<FishStructs.RoomListData> roomListData;        //定义逐鹿房间信息

    public GameObject btnClose;             //定义关闭按钮

    public GameObject roomListWin;          //定义逐鹿房间窗口对象

    public GameObject roomList;             //定义逐鹿房间列表

    [HideInInspector]
    public GameObject selectedRoom;         //定义当前选择的逐鹿房间对象
    
    void Awake()
    {
        instance = this;

        UIEventListener.Get(btnClose).onClick = delegate(GameObject go)
        {
            Show (false);
        };
    }

    public void Show(bool bShow)
    {
		gameObject.GetComponent<ShowAnimation>().Show(bShow);

        RoomInfoWin.instance.showPanel(false);

        if (bShow)
        {
            roomListWin.SetActive(true);

            roomList.SetActive(true);

            MainApp.Instance.SetHallSubState(16);
        }
        else
        {
            // On close the hall window changes first; setPanelFalse runs 0.3 seconds later and
            // deactivates the panel only if the Challenge window has not been reopened meanwhile.
            MainApp.Instance.SetHallSubState(0);

            HallController.Instance.ChangeWindow(HallSunWin.Hall);
            Invoke("setPanelFalse", 0.3f);
        }
    }

    void setPanelFalse()
    {
        if (HallController.Instance.NowWin != HallSunWin.Challenge)
        {
            gameObject.SetActive(false);
        }
    }

    //显示逐鹿房间信息窗口
    public void showRoomInfoWin(FishStructs.RoomListData roomData)
    {
        RoomInfoWin.instance.showPanel(true);
        RoomInfoWin.instance.updateRoonInfo(roomData);
    }

    //显示逐鹿房间列表窗口
    public void showRoomListWin()
    {
        // Sends enterArea(4u, 2), shows the list and hides the info window.
        RoomManager.instance.enterArea(4u, 2);  
        roomListWin.SetActive(true);
        roomList.SetActive(true);
        RoomInfoWin.instance.showPanel(false);
    }

    /// <summary>
    /// Unlike Show(false), this leaves the hall sub state and current window unchanged.
    /// </summary>
    void clkClose()
    {
        RoomInfoWin.instance.showPanel(false);
		gameObject.GetComponent<ShowAnimation>().Show(false);
    }

    public void refreshRoomInfo()
    {
        // Uses the data RoomListWin.updateRoomList has just written into the cell, so the open
        // info window shows the refreshed values.
        if (selectedRoom != null)
        {
            FishStructs.RoomListData temp = selectedRoom.GetComponent<ChallengeRoomCell>().roomData;
            RoomInfoWin.instance.updateRoonInfo(temp);
        }
    }

}
