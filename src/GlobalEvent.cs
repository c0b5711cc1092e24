/// <summary>
/// Socket events that NetManager sends for every server type, with the servInfo as the data.
/// UpdateManager registers the first two by their values -1 and -2.
/// </summary>
public class GlobalEvent
{
    public enum EVENT_ID
    {
        CONNECT_SUCCESS = -1,
        CONNECT_DISCONNECT = -2,
        CONNECT_FAILED = -3
    }
}
