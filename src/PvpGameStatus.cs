/// <summary>
/// protoRoomStatusNewRespone.status as PvpManager keeps it; callers compare it with the
/// TALENT_STATUS values.
/// </summary>
public enum PvpGameStatus
{
}
