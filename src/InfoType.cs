/// <summary>
/// Which match a game-info window or a room choice is about.
/// </summary>
public enum InfoType
{
    Joy,
    PVP,
}
