/// <summary>
/// Ids of the exchange shop replies.
/// </summary>
public enum FishProtocol
{
    // The demo data module's id; no server message carries it.
    MESG_COMMON_PACK = 0,
    MESG_BUY_OBJECT_ITEM_RESPONE = 110070,
    MESG_BUY_I_ITEM_RESPONE = 110303,
    MESG_QUERY_GIFT_LIST_RESPONE = 110370,
    MSGQUERYITEMDESCRESPONE = 110371,
    MESG_QUERY_ITEM_INFO_RESPONE = 110372
}
