/// <summary>
/// Heartbeat state of ClientHeartBeat: NOUSE while no room heartbeat runs, then NORMAL, WARN after
/// a late echo and ERROR once the link is given up.
/// </summary>
public enum NET_TIMEOUT
{
    NOUSE,
    NORMAL,
    WARN,
    ERROR
}
