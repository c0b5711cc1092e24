/// <summary>
/// FRESH_ITEM is sent by CDataExchange when an item's data arrives; BagPanel listens for it by
/// its value.
/// </summary>
public class UI_EVENT_DEF
{
    public const int INIT_UI_COMPLETE = 1;
    public const int FRESH_ITEM = 2;
}
