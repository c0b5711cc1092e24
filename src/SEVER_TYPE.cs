/// <summary>
/// The server a NetClient talks to; NetManager keeps one client per value.
/// </summary>
public enum SEVER_TYPE
{
    GAME_SERVER,
    UPDATE_SERVER,
    IP_SERVER
}
