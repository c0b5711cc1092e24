/*
 * Client side of room selection: loads an area's room list, caches it per area in dicRoom, and
 * handles rank, table, seat and room-status requests. Every request method sends one message
 * carrying the player's uin. The reply handlers registered in init update state, close any wait
 * window and drive the hall UI. Entering an area either asks for a fast join or requests its room
 * list; that reply stores the rooms and switches to the room window. getRoom then reads from the
 * list of HallManager's current area.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomManager : Singleton<RoomManager>
{
    #region define
    public delegate void OnRankInfoChanged(List<FishStructs.RankInfo> rankList);
    public event OnRankInfoChanged OnRankChanged;
    public uint areaID;
    /// <summary>
    /// Room lists keyed by area id; a list is replaced only by a non-empty reply.
    /// </summary>
    public Dictionary<uint, List<FishStructs.RoomListData>> dicRoom = new Dictionary<uint, List<FishStructs.RoomListData>>();
    public List<FishStructs.RoomListData> challengeRoomList = new List<FishStructs.RoomListData>();
    public delegate void OnUserRankInfoChanged(FishStructs.RankInfo rankInfo);
    public event OnUserRankInfoChanged OnUserRankChanged;
    public List<FishStructs.RankInfo> rankList = new List<FishStructs.RankInfo>();

    public delegate void OnTableInfoChanged(Dictionary<ushort, List<FishStructs.PlayerInfo>> dictTable);
    public event OnTableInfoChanged OnTableChanged;

    public enum RoomFlag
    {
        NORMAL_ROOM = 0,
        TEL_FARE_ROOM = 1,
        TICKET_ROOM = 2,
        PVP_ROOM = 3,
    }
    #endregion
    /// <summary>
    /// False until the first room list arrives; until then reqRoom shows a wait window with a retry
    /// prompt on timeout.
    /// </summary>
    bool _InitRoom;
    #region overrides
    protected override void init()
    {
        MessageManager.register(110001, _recRoom);
        MessageManager.register(110072, _recAllRankRespone);
        MessageManager.register(110073, _recUserRankRespone);
        MessageManager.register(110305, _recTableList);
        MessageManager.register(110306, _recJoinGameRespone);
        MessageManager.register(110347, _recRoomStatus);
    }
    #endregion
    #region request&Respone
    public void enterArea(uint areaID, int areaFlag)
    {
        this.areaID = areaID;
        FishStructs.AreaInfo info;
        // PVP areas come from HallManager.challengeArea and any other area from getArea; an
        // unknown area stops here without sending a request.
        if (areaFlag == (int)HallManager.AreaFlag.PVP_AREA)
        {
            info = Singleton<HallManager>.instance.challengeArea;
        }
        else
        {
            info = Singleton<HallManager>.instance.getArea(areaID);
        }
        if (info == null)
        {
            return;
        }
        // Only an exact FAST_AREA flag value takes the fast-join path.
        if (info.area_flags == (uint)HallManager.AreaFlag.FAST_AREA)
        {
            _reqFastEnterRoom();
        }
        else
        {
            reqRoom(areaID);
        }
    }

    public FishStructs.RoomListData getRoom(uint roomID)
    {
        List<FishStructs.RoomListData> roomList;
        // Looks in the current area's list, not one the caller chooses; returns null if that area
        // has no cached list or no room has roomID.
        if (dicRoom.ContainsKey(Singleton<HallManager>.instance.curArea))
        {
            roomList = dicRoom[Singleton<HallManager>.instance.curArea];
        }
        else
        {
            return null;
        }

        int iCount = roomList.Count;
        for (int i = 0; i < iCount; i++)
        {
            if (roomList[i].room_id == roomID)
            {
                return roomList[i];
            }
        }
        return null;
    }

    public void reqRoom(uint areaID)
    {
        // Without a game-server connection or a login the call does nothing, and shows no wait
        // window or error.
        if (NetManager.Instance.isConn(SEVER_TYPE.GAME_SERVER) == false)
        {
            return;
        }

        if (GameManager.instance.haveLogind == false)
        {
            return;
        }
        if (!_InitRoom)
        {
            WaitWindow.instance.showWaitWindow(5, onTimeOut);
        }

        FishStructs.RoomListRequest req = new FishStructs.RoomListRequest();
        req.uin = Global.userInfo.uin;
        req.game_typeid = Global.gameID;
        req.area_typeid = areaID;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    private void reQuestRoom()
    {
        // The retry always asks for the challenge area's rooms, whatever area the timed-out
        // request was for.
        reqRoom(Singleton<HallManager>.instance.challengeArea.area_id);
    }

    private void onTimeOut()
    {
        WaitWindow.instance.hide();
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130362), NotifyType.confirm, reQuestRoom);
    }

    void _recRoom(int id, byte[] buff)
    {
        _InitRoom = true;
        WaitWindow.instance.hide();
        FishStructs.RoomListRespone msg = new FishStructs.RoomListRespone(buff);
        QWDebug.Log("***** MsgType.ROOMLISTRESPONE ***** " + msg.area_typeid);

        // curArea follows the reply's area, so getRoom reads this list from now on.
        Singleton<HallManager>.instance.curArea = msg.area_typeid;

        if (dicRoom.ContainsKey(msg.area_typeid) == false)
        {
            dicRoom[msg.area_typeid] = new List<FishStructs.RoomListData>();
        }
        
        // An empty reply keeps the cached rooms: with 5 cached, a reply of 0 leaves 5, while a
        // reply of 3 replaces them with those 3.
        if (msg.room_data.Count > 0)
        {
            dicRoom[msg.area_typeid].Clear();
        }
        
        msg.room_data.ForEach(delegate(FishStructs.RoomListData i)
        {
            dicRoom[msg.area_typeid].Add(i);
        });
        FishStructs.AreaInfo areaInfo = Singleton<HallManager>.instance.getArea(msg.area_typeid);
        // An area unknown to HallManager only refreshes an open room-list window; a known area
        // switches to the room window.
        if (areaInfo == null)
        {
            List<FishStructs.RoomListData> roomList = dicRoom[msg.area_typeid];
            if (RoomListWin.instance != null)
            {
                RoomListWin.instance.updateRoomList(roomList);
            }
        }
        else
        {
            _enterArea(msg.area_typeid);
        }
        // version 3
        RoomListPanel.instance.updateRoomListUI();
    }

    void _enterArea(uint areaID)
    {
        Singleton<HallManager>.instance.curArea = areaID;
        // Sets curArea again before switching, so the room window reads this area's list.
        HallController.Instance.ChangeWindow(HallSunWin.Room);
    }

    public void _reqFastEnterRoom()
    {
        FishStructs.FastIntoRoomRequest req = new FishStructs.FastIntoRoomRequest();
        req.uin = Global.userInfo.uin;
        req.game_typeid = Global.gameID;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
        // The notice is shown as soon as the request is sent, before any reply.
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(130363), 0);
    }

    #region Rank
    public void reqAllRankRequest(int roomID)
    {
        FishStructs.AllRankRequest req = new FishStructs.AllRankRequest();
        req.uin = Global.userInfo.uin;
        req.room_id = (uint)roomID;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);

    }

    void _recAllRankRespone(int id, byte[] buff)
    {
        FishStructs.AllRankRespone msg = new FishStructs.AllRankRespone(buff);
        rankList.Clear();
        // rankList is rebuilt from each reply, and the same instance goes to subscribers.
        foreach (var i in msg.rank_list)
        {
            rankList.Add(i);
        }
        if (OnRankChanged != null)
        {
            OnRankChanged(rankList);
        }
    }

    public void reqUserRankRequest(uint roomID)
    {
        FishStructs.UserRankRequest req = new FishStructs.UserRankRequest();
        req.uin = Global.userInfo.uin;
        req.room_id = roomID;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    void _recUserRankRespone(int id, byte[] buff)
    {
        FishStructs.UserRankRespone msg = new FishStructs.UserRankRespone(buff);
        // The reply's rank and score are wrapped in a RankInfo for the local player, built only
        // when someone has subscribed.
        if (OnUserRankChanged != null)
        {
            FishStructs.RankInfo info = new FishStructs.RankInfo();
            info.uin = Global.userInfo.uin;
            info.nick = Global.userInfo.nick;
            info.rank = msg.rank;
            info.score = msg.score;
            OnUserRankChanged(info);
        }
    }
    #endregion

    #endregion

    #region version 3
    public void reqTableList(uint roomId)
    {
        // If the wait runs out without a table reply, _timeOutNotify shows a notice; no retry
        // follows.
        WaitWindow.instance.showWaitWindow(15, _timeOutNotify);
        FishStructs.RoomTableRequest req = new FishStructs.RoomTableRequest();
        req.uin = Global.userInfo.uin;
        req.roomId = roomId;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    void _recTableList(int id, byte[] buff)
    {
        // The reply body is not parsed; the panel is only shown.
        WaitWindow.instance.hide();
        TablePanel.instance.Show(true);
    
    }

    public void reqJoinGame(uint roomId, uint tableId, ushort seatId)
    {
        // No timeout callback here, unlike reqTableList.
        WaitWindow.instance.showWaitWindow(10);
        FishStructs.EnterSpecifySeatRequest req = new FishStructs.EnterSpecifySeatRequest();
        req.roomId = roomId;
        req.seatId = seatId;
        req.tableId = tableId;
        req.uin = Global.userInfo.uin;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    void _recJoinGameRespone(int id, byte[] buff)
    {
        WaitWindow.instance.hide();
        FishStructs.EnterSpecifySeatRespone msg = new FishStructs.EnterSpecifySeatRespone(buff);
        // On result -1 a notice is shown and the table list of TablePanel's room is requested
        // again; any other result only closes the wait window.
        if (msg.result == -1)
        {
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150111));

            // fresh table info
            this.reqTableList(TablePanel.instance.RoomId);
        }
    }

    void _timeOutNotify()
    {
        NotifyWindow.instance.showMessage(LanguageMgr.getValue(150112));
    }
    #endregion

    # region request room status
    public void requesRoomStatus(int roomType) 
    {
        WaitWindow.instance.showWaitWindow(10);
        FishStructs.protoRoomStatusRequest req = new FishStructs.protoRoomStatusRequest();
        req.uin = Global.userInfo.uin;
        // roomType is sent unchanged as the request's roomFlag.
        req.roomFlag = roomType;
        NetManager.Instance.sendMessage(req, SEVER_TYPE.GAME_SERVER);
    }

    void _recRoomStatus(int id, byte[] buff) 
    {
        WaitWindow.instance.hide();
        FishStructs.protoRoomStatusRespone msg = new FishStructs.protoRoomStatusRespone(buff);
        // Status values other than 0 and 1 only close the wait window.
        if (msg.status == 0)
        {
            // not enough coins
            NotifyWindow.instance.showMessage(LanguageMgr.getValue(150113));
        }
        else if (msg.status == 1)
        {
            FishJoy.instance.showWin();
        }
    }
    #endregion
}
