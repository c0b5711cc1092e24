/*
 * Singleton that handles PvP competition traffic with the game server. init registers a handler
 * for each message id, and each request method fills a request struct with the user's uin and,
 * where needed, a room id before sending it. Each handler decodes the byte buffer into its
 * FishStructs response and either raises the matching event, caches room status and then raises
 * its event, or passes the match result to GameResultWin. PvpGameInfoPanel and PvpRankWindow
 * subscribe to these events.
 */
using UnityEngine;
using FishStructs;
using System.Collections.Generic;

public class PvpManager : Singleton<PvpManager> {

    public uint maxScore;
    public uint rank;

    public PvpGameStatus pvpGameStatus;

    public FishStructs.protoRoomStatusNewRespone statusInfo;

    public delegate void PvpRankDelegate(List<FishStructs.NewRankInfoVip> list);
    public delegate void PvpTopRankDelegate(List<FishStructs.NewRankInfoVip> list);
    public delegate void PvpInfoDelegate(FishStructs.UserCompetInfoRespone info);
    public delegate void PvpStatusDelegate(FishStructs.protoRoomStatusNewRespone pvpStatus);

    public event PvpRankDelegate OnPvpRank;
    public event PvpInfoDelegate OnPvpInfo;
    public event PvpTopRankDelegate OnPvpTopRank;
    public event PvpStatusDelegate OnPvpStatusChange;

    /// <summary>
    /// Maps each incoming message id to the handler that decodes that response.
    /// </summary>
    protected override void init()
    {
        MessageManager.register(110316, _recPvpInfo);
        MessageManager.register(110317, _recPvpRank);
        MessageManager.register(110318, _recTopThreeRank);
        MessageManager.register(110373, _recRoomStatusNewRespone);
        MessageManager.register(110374, _recLeaveCompetRespone);
    }

    public void requestPvpInfo(uint roomId)
    {
        // Shows a wait window with a 5-second value; _recPvpInfo hides it again.
        WaitWindow.instance.showWaitWindow(5f, null);

        FishStructs.UserCompetInfoRequest requestInfo = new FishStructs.UserCompetInfoRequest();
        requestInfo.uin = Global.userInfo.uin;
        requestInfo.roomId = roomId;
        // Stores the room on GameInfoWin so that PvpRankWindow's refresh can request the same room
        // later.
        GameInfoWin.instance.RoomId = roomId;
        NetManager.Instance.sendMessage(requestInfo, SEVER_TYPE.GAME_SERVER);
    }

    void _recPvpInfo(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        FishStructs.UserCompetInfoRespone respone = new FishStructs.UserCompetInfoRespone(buff);
        // Events stay null until something subscribes, hence the null checks before each raise.
        if (OnPvpInfo != null)
        {
            OnPvpInfo(respone);
        }
    }

    public void requestPvpRank(uint roomId)
    {
        FishStructs.CompetRankRequest requestInfo = new FishStructs.CompetRankRequest();
        requestInfo.uin = Global.userInfo.uin;
        requestInfo.roomId = roomId;
        Debug.Log("CompetRankRequest");
        NetManager.Instance.sendMessage(requestInfo, SEVER_TYPE.GAME_SERVER);
    }

    void _recPvpRank(int id, byte[] buff)
    {
        WaitWindow.instance.hide(); 
        FishStructs.CompetRankRespone respone = new FishStructs.CompetRankRespone(buff);
        Debug.Log("Pvp rank respone, rank count:" + respone.rankList.Count);
        if (OnPvpRank != null)
        {
            OnPvpRank(respone.rankList);
        }
        
    }

    public void requestTopThreeRank(uint roomId)
    {
        WaitWindow.instance.showWaitWindow(5f, null);
        FishStructs.CompetTopThreeRequest requestInfo = new FishStructs.CompetTopThreeRequest();
        requestInfo.uin = Global.userInfo.uin;
        requestInfo.roomId = roomId;
        NetManager.Instance.sendMessage(requestInfo, SEVER_TYPE.GAME_SERVER);
    }

    void _recTopThreeRank(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        FishStructs.CompetTopThreeRespone respone = new FishStructs.CompetTopThreeRespone(buff);
        if (OnPvpTopRank != null)
        {
            OnPvpTopRank(respone.rankList);
        }
    }

    public void requestRoomStatusNew()
    {
        FishStructs.protoRoomStatusNewRequest request = new FishStructs.protoRoomStatusNewRequest();
        request.uin = Global.userInfo.uin;
        // Setting roomFlag to PVP asks for the status of PvP rooms in particular.
        request.roomFlag = (byte)RoomFlag.PVP;
        NetManager.Instance.sendMessage(request, SEVER_TYPE.GAME_SERVER);
    }

    void _recRoomStatusNewRespone(int id, byte[] buff)
    {
        // The status is cached in statusInfo and pvpGameStatus before the event fires, so handlers
        // and later readers see the same value.
        statusInfo = new FishStructs.protoRoomStatusNewRespone(buff);
        pvpGameStatus = (PvpGameStatus)statusInfo.status;
        if (OnPvpStatusChange != null)
        {
            OnPvpStatusChange(statusInfo);
        }
    }

    void _recLeaveCompetRespone(int id, byte[] buff)
    {
        FishStructs.LeaveCompetRespone respone = new FishStructs.LeaveCompetRespone(buff);

        // Logs every field of the end-of-match result before the result window shows it.
        Debug.Log("Pvp Game End"
            + "\nbase score : " + respone.baseScore
            + "\nplus score : " + respone.plusScore
            + "\nrank : " + respone.rank
            + "\ncost type : " + respone.costType
            + "\ncost num : " + respone.costNum
            + "\nleft time : " + respone.leftTime);

        GameResultWin.instance.showMessage(respone);
    }
}
