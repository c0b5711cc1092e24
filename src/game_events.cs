/// <summary>
/// Replies of the exchange shop that CDataExchange passes on to the exchange panels.
/// </summary>
public enum game_events
{
    LIST_GIFT_SHOP = 400,
    QUERY_ITEM_DESC
}
