/// <summary>
/// tDictRoom ROOM_FLAG of the match rooms: 1 and 2 are the challenge rooms and 6 the joy room
/// (JoyWindow.JOY_ROOM_FLAG).
/// </summary>
public enum RoomFlag
{
    PVP = 1,
    PVE = 2,
    JOY = 6,
}
