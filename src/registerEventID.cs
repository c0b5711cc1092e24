/// <summary>
/// Module names the exchange panels register under.
/// </summary>
public enum registerEventID
{
    UI_LIST,
    UI_POPWND
}
