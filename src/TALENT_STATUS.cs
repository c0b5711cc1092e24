/// <summary>
/// protoRoomStatusNewRespone.status of the match: idle until sign-up opens.
/// </summary>
public enum TALENT_STATUS
{
    ST_IDLE = 0,
    ST_SIGNUP = 1,
}
