namespace FishStructs
{
    /// <summary>
    /// Ids of the messages declared in ProtocolBase.cs and of the friend and switch replies.
    /// </summary>
    public enum PROTO_CMD : uint
    {
        // Not seen on this client's wire: they only need to stay apart from every other id.
        USER_NEWMAIL_NOTIFY = 1015,
        USER_TICK_NOTIFY = 1016,
        TABLE_LIST_REQ = 5201,
        TABLE_OPEN_REQ = 5202,
        // Reply to protoSyncSeatInfoRequest (5209).
        TABLE_SEATINFO_RES = 5210,
        USE_GIFT_REQ = 10356,
        ADD_FRIEND_RES = 110052,
        DEL_FRIEND_RES = 110053,
        GIVE_COIN_RES = 110054,
        AREA_CONTROL_RES = 110106,
        UPDATE_CONTROL_RES = 110107,
        USE_GIFT_RES = 110356
    }
}
