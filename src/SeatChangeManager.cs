/*
 * Handles the player's request to move to another seat at a game table and applies the server's
 * answer. Before sending, requestChangeSeat checks four things locally: the player's gun exists,
 * it is not in double mode, it allows changing, and no bullets are in flight.
 * _recChangeSeatRespone is registered in init. It moves the player's data, scene seat and UI to
 * the seat the response names.
 */
using UnityEngine;
using System.Collections.Generic;
using FishStructs;

public class SeatChangeManager : Singleton<SeatChangeManager>
{
    public SeatChangeManager()
    {
    }

    protected override void init()
    {
        MessageManager.register(110333, _recChangeSeatRespone);
    }

    //申请换位置
    public void requestChangeSeat(uint roomId, uint tableId, byte seatId)
    {
        //没有炮台
        GameObject go = FireMgr.Instance.GetGun(SceneManager.instance.mySeat);
        if (go == null)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150121), NotifyType.confirm);
            return;
        }

        //锁定状态
        Gun gun = go.transform.GetComponent<Gun>();
        // Either a double gun or a gun whose isChange is false blocks the change, with the same
        // message.
        if (gun.IsDouble || !gun.isChange)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150122), NotifyType.confirm);
            return;
        }

        //炮弹
        List<Rocket> listRocket = SceneManager.instance.getBulletsByUin(Global.userInfo.uin);
        if (listRocket.Count > 0)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150123), NotifyType.confirm);
            return;
        }

        VipNotice.Instance.hideArrow();

        //发包
        ChangeSeatRequest request = new ChangeSeatRequest();
        request.uin = Global.userInfo.uin;
        request.roomId = roomId;
        request.tableId = tableId;
        request.seatId = seatId;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    private void _recChangeSeatRespone(int id, byte[] buff)
    {
        ChangeSeatRespone respone = new ChangeSeatRespone(buff);

        // The response seat is one-based, and subtracting one gives the scene's zero-based seat. A
        // response seat of 3 becomes 2, and a response seat of 0 becomes -1, which is logged and
        // dropped.
        int oldSeatId = (int)(respone.seatId - 1);
        if(oldSeatId < 0)
        {
            Debug.Log("seat id wrong, " + oldSeatId);
            return;
        }

        if(respone.result == 0)//换位成功
        {
            // UserLeave and the getUserData lookup must run while mySeat still holds the seat
            // being left, because mySeat is overwritten below.
            GameWindow.Instance.UserLeave(SceneManager.instance.mySeat);
            GameUserData d1 = SceneManager.instance.getUserData(SceneManager.instance.mySeat);
            if (d1 == null)
            {
                return;
            }

            //把另一个炮嵌上去 
            d1.seatid = respone.seatId - 1u;
            SceneManager.instance.mySeat = oldSeatId;

            SceneManager.instance.getUserDataByUin(Global.userInfo.uin).seatid = (uint)oldSeatId;
            GameWindow.Instance.setPlayerSeat((uint)oldSeatId);
            SeatGuidePanel.instance.hideAllMask();
            CoinOverlay.Instance.release(SceneManager.instance.mySeat);
        }
        else
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150124), NotifyType.confirm);
        }
    }
}
