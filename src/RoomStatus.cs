/// <summary>
/// protoRoomStatusNewRespone.status as GameWindow reads it; the same values as TALENT_STATUS.
/// </summary>
public static class RoomStatus
{
    public const int ROOM_STATUS_NOT_START = (int)TALENT_STATUS.ST_IDLE;
    public const int ROOM_STATUS_BE_STARTING = (int)TALENT_STATUS.ST_SIGNUP;
}
